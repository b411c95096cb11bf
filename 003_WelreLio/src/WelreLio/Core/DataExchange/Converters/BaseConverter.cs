/*
 * Maps integer codes from exchanged data onto the model's enums and colors, and normalizes stored
 * paths. The mapping methods share no state, and most send unrecognized codes to a fallback
 * member. NormalizePath alone uses the shared logger and the private string routine: it trims a
 * leading prefix first, then a base path.
 */
using System;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Common;
using WelreLio.Diagnostics.Logging;
using WelreLio.Drawing;

namespace WelreLio.Core.DataExchange.Converters;

public class BaseConverter
{
    protected readonly ILogger Logger = LogManager.GetLogger("");

    protected static readonly DateTime UnixEpoch = new(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    protected static readonly string PathPrefix = "";

    public Origin ToOrigin(int value)
    {
        // Any code other than 0 or 1 is cast to -1 rather than mapped to a named fallback.
        return value switch
        {
            0 => Origin.Internal,
            1 => Origin.External,
            _ => ((Origin)(-1))
        };
    }

    public ExtensionType ToExtensionType(int value)
    {
        // Codes outside 0 to 4 fall back to File, the same result as code 0.
        return value switch
        {
            0 => ExtensionType.File,
            1 => ExtensionType.Folder,
            2 => ExtensionType.Url,
            3 => ExtensionType.Image,
            4 => ExtensionType.Other,
            _ => ExtensionType.File
        };
    }

    public LinkType ToLinkType(int value)
    {
        return value switch
        {
            0 => LinkType.Normal,
            1 => LinkType.Jump,
            _ => LinkType.Normal,
        };
    }

    private static string DecodeString(string value, string key)
    {
        // Sums the first four key characters into one seed, so the key needs at least four
        // characters.
        var num = (char)(key[0] + key[1] + key[2] +
                         key[3]);
        var array = value.ToCharArray();
        for (var i = 0; i < array.Length; i++)
        {
            // Each character is XORed with (seed + 7·i) mod 255; for seed 100, index 2 uses 114.
            // The mask depends only on key and index, so applying the routine twice with one key
            // restores the input.
            array[i] = (char)(array[i] ^ ((num + (i * 7)) % 255));
        }

        return new string(array);
    }

    public Priority ToPriority(int value)
    {
        // Zero and every code outside 1 to 3 map to None.
        return value switch
        {
            1 => Priority.Low,
            2 => Priority.Normal,
            3 => Priority.High,
            _ => Priority.None,
        };
    }

    public HelpLinkExtensionAvailabilityDirectionality ToDirectionality(int value)
    {
        return value switch
        {
            0 => HelpLinkExtensionAvailabilityDirectionality.Default,
            1 => HelpLinkExtensionAvailabilityDirectionality.Forward,
            2 => HelpLinkExtensionAvailabilityDirectionality.Backward,
            3 => HelpLinkExtensionAvailabilityDirectionality.Bidirectional,
            4 => HelpLinkExtensionAvailabilityDirectionality.Inherited,
            5 => HelpLinkExtensionAvailabilityDirectionality.Hidden,
            _ => HelpLinkExtensionAvailabilityDirectionality.Default,
        };
    }

    public DeviceExtensionsAvailableStatus ToDeviceStatus(int value)
    {
        // Code 1 and any unrecognized code both map to Unknown.
        return value switch
        {
            1 => DeviceExtensionsAvailableStatus.Unknown,
            2 => DeviceExtensionsAvailableStatus.Available,
            3 => DeviceExtensionsAvailableStatus.Unavailable,
            _ => DeviceExtensionsAvailableStatus.Unknown
        };
    }

    public string NormalizePath(string path, string basePath = null)
    {
        if (path.StartsWith(PathPrefix))
        {
            path = path.Substring((PathPrefix).Length);
            // Drops one trailing character when the decoded suffix matches.
            if (path.EndsWith(DecodeString("\u0095", "iíæyý¥'\u0086\u008A")))
            {
                path = path.Substring(0, path.Length - 1);
            }

            Logger.Warn(
                LogFormatter.Format(DecodeString("", ""), new object[] { path }), 89);
        }

        if (basePath != null)
        {
            // Strips the base path plus one separator character. For basePath "docs", "docs/a.txt"
            // becomes "a.txt", while "docs" alone becomes empty because Math.Min caps the cut at
            // 4.
            if (basePath.Length > 0 && path.IndexOf(basePath) == 0)
            {
                path = path.Substring(Math.Min((basePath).Length + 1, path.Length));
            }
        }

        return path;
    }

    public Color? ToColor(int value)
    {
        // Zero means no color and yields null.
        if (value != 0)
        {
            return Color.FromArgb(255, Color.FromArgb(value));
        }

        return null;
    }
}
