/*
 * Maps integer codes onto the messaging enum types and an optional range mask, returning a fixed
 * fallback member when a code is not recognised. It also trims a package prefix, a trailing
 * character and a leading scope folder from names. The logger name and package prefix are built
 * once, at type initialisation, by the private Decode helper. The methods share only these
 * read-only values, so they can be called in any order.
 */
using System;
using WelreLio.Sys.Logging;

using ComputationType = WelreLio.Core.Messaging.ComputationType;
using DateHint = WelreLio.Core.Messaging.Timing.DateHint;
using EthicType = WelreLio.Core.Messaging.EthicType;
using GoalPriorityType = WelreLio.Core.Messaging.GoalPriorityType;
using RangeMask = WelreLio.Sys.RangeMask;
using RangeSettings = WelreLio.Core.Messaging.RangeSettings;
using Tonality = WelreLio.Core.Messaging.Tonality;


namespace WelreLio.Core.DataExchange.Converters
{
	public class WelreLioClientModelConverter
	{
		#region serialization
		protected readonly ILogger _logger = AbstractLogger.Create(Decode("æÑ¥\u0085¼´µ\u008DÄ²\u0097rb Q}WKt@\\.,:<\u0007G3\u0018\u0010óéáîÄÚÜ\u0098ÿ¶ª»·Ø£\u008F\u0081\u009DGd|wEDZZN\u0001+\"=", "(©<¤\"\u0093\"è¤\u008F"));

		protected static readonly DateTime BASELINE = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		protected static readonly string PACKAGE = Decode("+JbiLNMTH*%?+p2\u0005\u00119ðèùù°ÄÜÃ\u0095\u0082§¡¢¸\u008A\u009F\u0081ÖSm|yhVHWJo&>%s", "\u0094°\u000B³\u0015øæ");

        
        /// <summary>
        /// Builds one seed character from the sum of the key's first four characters, so the key
        /// needs at least four. Each output character is the input XORed with (seed + 7 × index) %
        /// 255, where the modulo applies before the XOR. The mask depends only on the key and the
        /// position, so decoding the result again with the same key gives back the input.
        /// </summary>
        private static string Decode(string value, string key)
{
    char w = (char)(key[0] + key[1] + key[2] + key[3]);
    char[] x = value.ToCharArray();
    for (int y = 0; y < x.Length; y++) { x[y] = (char)(x[y] ^ (w + y * 7) % 255); }
    return new string(x);
}
		#endregion


		#region enums
		public DateHint ToDateHint(int value)
		{
			switch (value)
			{
				case 0:
					return DateHint.Yesterday;
	
				case 1:
					return DateHint.Today;
	
				// Only 0 and 1 are recognised; any other code, negatives included, yields INVALID.
				default:
					return DateHint.INVALID;
			}
		}

		public Tonality ToTonality(int value)
		{
			switch (value)
			{
				case 0:
					return Tonality.Undefined;
	
				case 1:
					return Tonality.Negative;
	
				case 2:
					return Tonality.Positive;
	
				case 3:
					return Tonality.Neutral;
	
				case 4:
					return Tonality.Mixed;
	
				// Code 5 is the only way to get INVALID; unknown codes fall back to Undefined, the
				// same result as code 0.
				case 5:
					return Tonality.INVALID;
	
				default:
					return Tonality.Undefined;
			}
		}

		public string StripPrefix(string name, string scope = null)
		{
			// The prefix is removed before the scope check, so the scope is matched against the
			// shortened name; name must not be null.
			if (name.StartsWith(PACKAGE))
			{
				name = name.Substring(PACKAGE.Length);
				// The last character is dropped only when the prefix was found.
				if (name.EndsWith(Decode("e", "BÃ,\u0015ê")))
				{
					name = name.Substring(0, name.Length - 1);
				}

				_logger.Log(LogFormatter.Format(Decode("ThgtN_US\u001E\u0012%=>\u000E\u001F\u001CY0åè²éÁÓÆ\u0095Ì±¥³´º\u008BÃÔµf}1tpEL@R-'jw%U\u0011", ""), new object[] {name}), 98);
			}

			// The scope is removed only when it starts the name and is followed by a slash or
			// backslash. For example, "lib/util" with scope "lib" becomes "util", while "library"
			// with scope "lib" is left unchanged.
			if (scope != null && scope.Length > 0 && name.IndexOf(scope) == 0 && name.Length > scope.Length && (name[scope.Length] == '/' || name[scope.Length] == '\\'))
			{
				name = name.Substring(scope.Length + 1);
			}

			return name;
		}

		public ComputationType ToComputationType(int value)
		{
			switch (value)
			{
				case 0:
					return ComputationType.Standard;
	
				case 1:
					return ComputationType.OnDemand;
	
				// Unknown codes become Standard, the same as 0.
				default:
					return ComputationType.Standard;
			}
		}

		public GoalPriorityType ToGoalPriority(int value)
		{
			switch (value)
			{
				case 0:
					return GoalPriorityType.Lowest;

				case 1:
					return GoalPriorityType.Low;

				case 2:
					return GoalPriorityType.Normal;

				case 3:
					return GoalPriorityType.High;

				case 4:
					return GoalPriorityType.Highest;

				// Codes outside 0–4 are read as Lowest.
				default:
					return GoalPriorityType.Lowest;
			}
		}

		public EthicType ToEthicType(int value)
		{
			switch (value)
			{
				case 1:
					return EthicType.MemberTethic;
				case 2:
					return EthicType.MemberLethic;
				case 3:
					return EthicType.GroupTethic;
				// Code 0 and any unrecognised code both map to GroupLethic.
				default:
					return EthicType.GroupLethic;
			}
		}

		/// <returns>null if value is default, no value need be passed at all.</returns>
		public RangeMask? ToRangeMask(int value)
		{
			// Non-zero values, negatives included, go through the one-argument RangeMask.From
			// first and are then passed with 255 to the two-argument overload.
			if (value != 0)
			{
				return RangeMask.From(255, RangeMask.From(value));
			}

			return null;
		}

		public RangeSettings ToRangeSettings(int value)
		{
			switch (value)
			{
				case 1:
					return RangeSettings.KeepPast;

				case 2:
					return RangeSettings.KeepPresent;

				case 3:
					return RangeSettings.KeepFuture;

				// Code 1 and any unrecognised code, including 0, map to KeepPast.
				default:
					return RangeSettings.KeepPast;
			}
		}
		#endregion
	}
}
