/*
 * Base for converters that turn external sources into thoughts. Subclasses supply a name and
 * extensions, vet a source in Import and build nodes in Convert. ProcessHtml runs a fixed
 * pipeline: narrow the text to a captured fragment, clean it, rewrite embedded node references
 * into ids derived from the content's brain, and, when a map is given, rename attachment
 * references and record each old-to-new name in that map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Text;

namespace WelreLio.Core.DataExchange.Converters;

public abstract class Converter
{
    public abstract string Name { get; }

    public abstract bool CreatesDropFolders { get; }

    public abstract string[] SupportedExtensions { get; }

    public abstract ImportTask Import(string directoryPath, string brainXmlFilePath, Guid dropFolderNodeId);

    public abstract ConversionResult Convert(ConversionContext context);

    public virtual string ImportHint => Decode("qR6\"&/L+\u0002\u0016\u0017ëÍÿèÄÉËÏø¼¢¡\u00AD\u0093", "");

    protected string ProcessHtml(string html, QualifiedContent content, Dictionary<string, string> attachmentMap = null)
    {
        // When this pattern matches, only its first capture group is kept and the text outside it
        // is dropped; otherwise the whole input continues.
        Regex regex = new Regex(Decode("Íéì\x00bN\u001b\x001bXíôóÞ¿", "\u0015¿ù\u009A*D;Ö"));
        Match match = regex.Match(html);
        if (match != null && match.Success && match.Groups.Count >= 2)
        {
            html = match.Groups[1].Value;
        }
        html = HtmlUtilities.Sanitize(html);
        html = HtmlUtilities.StripComments(html);
        html = HtmlUtilities.NormalizeWhitespace(html);
        Regex regex2 = new Regex(Decode("¨ú\u0082ÁÂÒØøî±¨\u0080\u0081\u0081ÌÒ*$=0\u001E\u0001\0\u001E\u0013nt{{^O@_Cª¶¾ù¡", "zöø*\u0008\u001B\u0090"));
        // Matches come from the string as it was when Matches ran, so reassigning html inside the
        // loop does not disturb the enumeration.
        foreach (Match item in regex2.Matches(html))
        {
            if (!item.Success)
            {
                continue;
            }
            string value = item.Value;
            string value2 = null;
            string value3 = null;
            string value4 = null;
            if (item.Groups.Count >= 3)
            {
                value2 = item.Groups[1].Value;
                value3 = item.Groups[2].Value;
                value4 = item.Groups[3].Value;
            }
            if (value2 == null || value3 == null || value4 == null)
            {
                continue;
            }
            Guid result = default(Guid);
            Guid result2 = default(Guid);
            try
            {
                Guid.TryParse(value2, out result);
                Guid.TryParse(value3, out result2);
            }
            catch
            {
            }
            // Both captured ids must parse to non-empty GUIDs; any other match stays in the output
            // unchanged.
            if (result != default(Guid) && result2 != default(Guid))
            {
                value2 = IdUtilities.ToCompactString(result);
                // The target id is rebuilt from the brain id and the raw captured text, so one
                // source reference always maps to the same id within one brain.
                result2 = IdUtilities.CreateDeterministicId(((IBrainOwned)content).BrainId, value3);
                value3 = IdUtilities.ToCompactString(result2);
                string new_value = TextEncoding.Escape(value4);
                string arg;
                // A reference into the content's own brain needs only the target id; other
                // references also carry the compacted source id.
                if (result == ((IBrainOwned)content).BrainId)
                {
                    arg = Decode("\x16·¾±\x1f\u007f\nĵ", "*\u008AA5") + value3 + Decode("Å", "º\x009cú\x0080") + new_value + Decode("äí··\u0083\u009A\u0083ÊÜre{nEAD\u001AR,\"8x_", "ÓÖå6") + value4 + Decode("©³Â\u0094", "·©ÇÅO´\x00f7·Ô×´±");
                }
                else
                {
                    arg = Decode("6p8wTHR\u0006`+\"67\u000BV\\Uíçì÷ñ\u008B", "-ÉLÆ×Ê5") + value2 + Decode("×", "w\u0016Û\u008F") + value3 + Decode("p", "TÚVÙ\u000F\u009BÔV") + new_value + Decode("ÄÍ\u0097\u0097byb%=RE[N%!$z2\u000C\u0002\u0018X¿", "G¥ñ\u0008=\u0086ay>è") + value4 + Decode("ïõ\u0080Ö", "Ù\u009FQ\tË");
                }
                // Replace swaps every occurrence of the matched text, so repeated identical
                // references are all rewritten in one pass.
                html = html.Replace(value, arg);
            }
        }
        if (attachmentMap != null)
        {
            Regex regex3 = new Regex(Decode("%IJI\u0015\u0012iu\"*<[OHZ¯¤äÿñÐËÛÎ\u0083©¼³\u0088¶§ßÔ?XjdnKESU\u00025/<2M@NWW¨§«²\u0080\u0087\u009A\u0088\u0091û", "ãïâbum"));
            foreach (Match item2 in regex3.Matches(html))
            {
                if (!item2.Success)
                {
                    continue;
                }
                string value5 = item2.Value;
                string value6 = null;
                if (item2.Groups.Count >= 2)
                {
                    value6 = item2.Groups[1].Value;
                }
                if (value6 != null)
                {
                    // Deriving the id from SourceId keeps names stable across runs: a reference
                    // like img/a.png becomes that id plus .png, and a repeated reference
                    // overwrites its map entry with the same value.
                    Guid guid = IdUtilities.CreateDeterministicId(content.SourceId, value6);
                    string extension = Path.GetExtension(value6);
                    string text = guid.ToString() + extension;
                    attachmentMap[value6] = text;
                    string text2 = QualifiedContent.BaseUrl + Decode("\"", "\u008B¹Øî÷\u0091Ðàëø") + text;
                    string arg2 = Decode("¼îãò¼ÐØÒ\u0085\u009D", "o¯¤¼\u0017!H:") + text2 + Decode("\u0018nv", "qØ^\u0091»W7µ");
                    html = html.Replace(value5, arg2);
                }
            }
        }
        return html;
    }

    public WelreLioData CreateThought(string name, Guid brainId)
    {
        // Names are cut to at most 1024 characters, and line breaks and tabs become spaces so the
        // title stays on one line; name must not be null.
        if (name.Length > 1024)
        {
            name = name.Substring(0, 1024);
        }
        name = name.Replace(Decode("Q", "\u0014séêÒ\u00ADú}"), "");
        name = name.Replace('\n', ' ');
        name = name.Replace('\t', ' ');
        WelreLioData welreLioData = WelreLioData.Create(name);
        ((IBrainOwned)welreLioData).BrainId = brainId;
        welreLioData.Kind = ThoughtKind.Normal;
        welreLioData.ThoughtLabelPanel = new LabelPanel.Settings(LabelFontStyle.Standard, "", 0, false, false, 0, null);
        return welreLioData;
    }

    private static string Decode(string text, string key)
    {
        // Sums the first four key characters into one seed, so key needs at least four, then XORs
        // each character with (seed + 7i) mod 255. For example, a seed of 400 gives the masks 145,
        // 152 and 159, and because XOR is its own inverse the same call also reverses itself.
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
        }
        return new string(chars);
    }

    protected Converter()
    {
    }
}
