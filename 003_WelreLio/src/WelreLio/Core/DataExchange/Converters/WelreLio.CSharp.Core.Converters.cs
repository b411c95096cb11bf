/*
 * Maps integer codes from exchanged data onto the enums in WelreLio.Core.Data, with each Get
 * method choosing a fixed fallback for codes it does not list. ConvertAccessToken normalizes a raw
 * token string by removing a known prefix and then, optionally, a leading header name with its
 * path separator. Constant strings for the logger name and the token prefix are produced at
 * initialization by the private XOR routine DecodeString, so the static prefix is ready before any
 * instance calls ConvertAccessToken.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    using System;

    public class XmlConverterProvider
    {
        /// <summary>
        /// Codes 0 and 1 are the only recognized values; any other code, negative ones included,
        /// maps to Unknown.
        /// </summary>
        public WelreLio.Core.Data.DistributionStrategy GetDistributionStrategy(int _distributionStrategyId)
        {
            switch (_distributionStrategyId)
            {
            case 0:
                return WelreLio.Core.Data.DistributionStrategy.Sequential;
            case 1:
                return WelreLio.Core.Data.DistributionStrategy.Parallel;
            default:
                return WelreLio.Core.Data.DistributionStrategy.Unknown;
            }
        }

        /// <summary>
        /// Unlisted codes fall back to Active, so an out-of-range value like 9 cannot be told apart
        /// from a genuine 0.
        /// </summary>
        public WelreLio.Core.Data.ApiState GetApiState(int _apiStateId)
        {
            switch (_apiStateId)
            {
            case 0:
                return WelreLio.Core.Data.ApiState.Active;
            case 1:
                return WelreLio.Core.Data.ApiState.Inactive;
            case 2:
                return WelreLio.Core.Data.ApiState.Suspended;
            case 3:
                return WelreLio.Core.Data.ApiState.Deprecated;
            case 4:
                return WelreLio.Core.Data.ApiState.Deleted;
            default:
                return WelreLio.Core.Data.ApiState.Active;
            }
        }

        /// <summary>
        /// Every code other than 1 yields Read, so an unrecognized value gives the narrower access
        /// type.
        /// </summary>
        public WelreLio.Core.Data.AccessTypes GetAccessType(int _accessTypeId)
        {
            switch (_accessTypeId)
            {
            case 0:
                return WelreLio.Core.Data.AccessTypes.Read;
            case 1:
                return WelreLio.Core.Data.AccessTypes.Write;
            default:
                return WelreLio.Core.Data.AccessTypes.Read;
            }
        }

        /// <summary>
        /// Numbering starts at 1, so 0 and any unlisted code both give None.
        /// </summary>
        public WelreLio.Core.Data.AccessApiState GetAccessApiState(int _accessApiStateId)
        {
            switch (_accessApiStateId)
            {
            case 1:
                return WelreLio.Core.Data.AccessApiState.Pending;
            case 2:
                return WelreLio.Core.Data.AccessApiState.Granted;
            case 3:
                return WelreLio.Core.Data.AccessApiState.Revoked;
            default:
                return WelreLio.Core.Data.AccessApiState.None;
            }
        }

        /// <summary>
        /// Unlisted codes fall back to Create, the same result as code 0.
        /// </summary>
        public WelreLio.Core.Data.ECommand GetCommand(int _commandId)
        {
            switch (_commandId)
            {
            case 0:
                return WelreLio.Core.Data.ECommand.Create;
            case 1:
                return WelreLio.Core.Data.ECommand.Read;
            case 2:
                return WelreLio.Core.Data.ECommand.Update;
            case 3:
                return WelreLio.Core.Data.ECommand.Delete;
            case 4:
                return WelreLio.Core.Data.ECommand.Execute;
            case 5:
                return WelreLio.Core.Data.ECommand.Cancel;
            default:
                return WelreLio.Core.Data.ECommand.Create;
            }
        }

        /// <summary>
        /// Codes start at 1; 0 and any other unlisted value map to Low, the same as code 1.
        /// </summary>
        public WelreLio.Core.Data.PriceCategory GetPriceCategory(int _priceCategory)
        {
            switch (_priceCategory)
            {
            case 1:
                return WelreLio.Core.Data.PriceCategory.Low;
            case 2:
                return WelreLio.Core.Data.PriceCategory.Medium;
            case 3:
                return WelreLio.Core.Data.PriceCategory.High;
            default:
                return WelreLio.Core.Data.PriceCategory.Low;
            }
        }

        public string ConvertAccessToken(string _timeAccessToken, string accessTokenHeaderName = null)
        {
            // The prefix is removed first, so the header-name check below runs on the shortened
            // token.
            if (_timeAccessToken.StartsWith(_accessTokenPrefix))
            {
                _timeAccessToken = _timeAccessToken.Substring(_accessTokenPrefix.Length);
                if (_timeAccessToken.EndsWith(DecodeString("@", "")))
                {
                    _timeAccessToken = _timeAccessToken.Substring(0, _timeAccessToken.Length - 1);
                }

                // The log call gets "***" as its argument instead of the token, so the token value
                // itself is not written to the log.
                _logger.LogError(WelreLio.Sys.Logging.LogFormatter.Format(DecodeString("", ""), new object[] { "***" }), 88);
            }

            // The header name is removed only when it starts the token and is directly followed by
            // '/' or '\'. For header "Bearer", "Bearer/abc" becomes "abc", but "Bearer" or
            // "Bearerabc" stay unchanged. The length comparison keeps the character lookup inside
            // the string.
            if (accessTokenHeaderName != null && accessTokenHeaderName.Length > 0 && _timeAccessToken.IndexOf(accessTokenHeaderName) == 0
                && _timeAccessToken.Length > accessTokenHeaderName.Length && (_timeAccessToken[accessTokenHeaderName.Length] == '/' || _timeAccessToken[accessTokenHeaderName.Length] == '\\'))
            {
                _timeAccessToken = _timeAccessToken.Substring(accessTokenHeaderName.Length + 1);
            }

            return _timeAccessToken;
        }

        public System.Nullable<WelreLio.Dal.DalAssetTypes> GetAssetType(int _assetTypeId)
        {
            if (_assetTypeId != 0)
            {
                // A zero id is excluded above; any other id is passed through both
                // DalAssetTypes.Create calls and wrapped.
                return new System.Nullable<WelreLio.Dal.DalAssetTypes>(WelreLio.Dal.DalAssetTypes.Create(255, WelreLio.Dal.DalAssetTypes.Create(_assetTypeId)));
            }
            else
            {
                return default(System.Nullable<WelreLio.Dal.DalAssetTypes>);
            }
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, so applying it twice with the same key
        /// restores the input. The key needs at least four characters. For a seed of 10, the
        /// character at index 2 is XORed with (10 + 14) % 255 = 24.
        /// </summary>
        private static string DecodeString(string value, string key) 
        {
            // The four characters add up as an int, and the cast to char keeps only the low 16
            // bits of that sum.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        protected readonly WelreLio.Sys.Logging.ILogger _logger = WelreLio.Sys.Logging.LogManager.GetLogger(DecodeString("äßÛ\u0087¾²³\u008FÆ¬\u0099\u008F`\"W{UIjN^,*<>\u0005I-\u001A\u0012õïãìúÔÞ\u009Aù°¨¹¹æ¡\u008D\u0087\u009BAf~y{FX\\H\u0003)<3", "±\u00078¿öË"));

        public XmlConverterProvider()
        {
        }

        /// <summary>
        /// Built with DateTimeKind.Utc, so times measured from this value are not shifted by the
        /// local time zone.
        /// </summary>
        protected static readonly System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

        protected static readonly string _accessTokenPrefix = DecodeString("", "à\u0018\u0001jÊò");
    }
}
