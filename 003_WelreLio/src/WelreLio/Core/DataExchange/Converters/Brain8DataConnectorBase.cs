/*
 * Maps the integer codes of an older data format onto the current model's enums, colors and
 * attachment paths. Each Translate method stands alone and keeps no state; the only shared member
 * they use is the logger. For most methods an unknown code falls back to a default member instead
 * of throwing. The exception is TranslateObjectType, which returns the cast value -1. Attachment
 * locations lose a fixed absolute prefix and any trailing quote, then lose a leading owner-id
 * directory.
 */
using System;
using System.Linq;
using WelreLio.Core.Model;
using WelreLio.Graphics;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters {
    public class Brain8DataConnectorBase {
        /// <summary>
        /// The Unix epoch as a UTC value, for derived classes. The Utc kind keeps offsets added to
        /// it from being read as local time.
        /// </summary>
        protected static readonly DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        
        /// <summary>
        /// An absolute install path that TranslateAttachmentLocation strips so that the rest of the
        /// path becomes relative.
        /// </summary>
        protected const string InvalidLocationPrefix = "/Applications/WelreLio.app/Contents/Resources/app/";

        /// <summary>
        /// The logger name is fixed to this base class, so derived classes log under the same name.
        /// </summary>
        protected readonly ILogger l = LogManager.GetLogger(typeof(Brain8DataConnectorBase).FullName);

        /// <summary>
        /// 0 maps to Thought and 1 to Link. Any other code gives the cast value -1 rather than a
        /// named member, so callers can test for it instead of catching an exception.
        /// </summary>
        public Attachment.EntityType TranslateObjectType(int oldType) {
            switch (oldType) {
                case 0:
                    return Attachment.EntityType.Thought;
                case 1:
                    return Attachment.EntityType.Link;
                default:
                    return (Attachment.EntityType) (-1);
            }
        }

        /// <summary>
        /// Codes 0 to 4 map in order. Anything else, including negative codes, falls back to
        /// Normal, the same result as 0.
        /// </summary>
        public ThoughtKind TranslateThoughtType(int oldType) {
            switch (oldType) {
                case 0:
                    return ThoughtKind.Normal;
                case 1:
                    return ThoughtKind.AbstractIdea;
                case 2:
                    return ThoughtKind.IdeaPerspective;
                case 3:
                    return ThoughtKind.SearchNormal;
                case 4:
                    return ThoughtKind.SearchUnvisited;
                default:
                    return ThoughtKind.Normal;
            }
        }

        /// <summary>
        /// Only 1 means Jump; 0 and every unknown code give Normal.
        /// </summary>
        public LinkKind TranslateLinkType(int oldType) {
            switch (oldType) {
                case 0:
                    return LinkKind.Normal;
                case 1:
                    return LinkKind.Jump;
                default:
                    return LinkKind.Normal;
            }
        }

        /// <summary>
        /// Direction codes start at 1: 1 is Child, 2 is Parent and 3 is Jump. Code 0 and any other
        /// value give None.
        /// </summary>
        public LinkRelation TranslateLinkDirection(int oldType) {
            switch (oldType) {
                case 1:
                    return LinkRelation.Child;
                case 2:
                    return LinkRelation.Parent;
                case 3:
                    return LinkRelation.Jump;
                default:
                    return LinkRelation.None;
            }
        }

        /// <summary>
        /// Codes 0 to 5 map in order; unknown codes fall back to UserDefined, the same result as 0.
        /// </summary>
        public LinkMeaning TranslateLinkMeaning(int oldType) {
            switch (oldType) {
                case 0:
                    return LinkMeaning.UserDefined;
                case 1:
                    return LinkMeaning.BrainDriven;
                case 2:
                    return LinkMeaning.Undersearch;
                case 3:
                    return LinkMeaning.Oversearch;
                case 4:
                    return LinkMeaning.Adjacentsearch;
                case 5:
                    return LinkMeaning.Outersearch;
                default:
                    return LinkMeaning.UserDefined;
            }
        }

        /// <summary>
        /// Codes start at 1. Code 0 and unknown codes both give File, the same result as code 1.
        /// </summary>
        public AttachmentType TranslateAttachmentType(int oldType) {
            switch (oldType) {
                case 1:
                    return AttachmentType.File;
                case 2:
                    return AttachmentType.ExternalFile;
                case 3:
                    return AttachmentType.InternetLink;
                default:
                    return AttachmentType.File;
            }
        }

        /// <summary>
        /// Cleans up an attachment's location by correcting invalid absolute paths from Windows and Mac Brain
        /// to relative paths used by the .NET client.
        /// </summary>
        /// <param name="location">The attachment's location string</param>
        /// <param name="objectId">The ID of the Thought that owns the attachment. Used to trim away file attachments'
        /// supplemental path information.</param>
        /// <returns>The "cleaned up" attachment path</returns>
        public string TranslateAttachmentLocation(string location, string objectId = null) {
            // location must not be null, since StartsWith is called on it directly.
            if (location.StartsWith(InvalidLocationPrefix)) {
                // This attachment has an invalid absolute path
                location = location.Substring(InvalidLocationPrefix.Length);
                // The trailing double quote is removed only when the prefix matched. For example,
                // prefix + "abc/img.png\"" becomes "abc/img.png".
                if (location.EndsWith("\"")) {
                    location = location.Substring(0, location.Length - 1);
                }
                l.Info(LogMessage.Create("Resolved Windows/Mac path problem. New location: {0}", location));
            }
            // The owner-id directory is removed only when the id is immediately followed by a
            // slash or backslash. With objectId "A1", "A1/pic.png" becomes "pic.png", while
            // "A12/pic.png" stays unchanged because the character at index 2 is '2'. The length
            // test keeps that index inside the string, and "A1/" becomes an empty string.
            if (objectId != null && objectId.Length > 0 && location.IndexOf(objectId) == 0
                && location.Length > objectId.Length && (location[objectId.Length] == '/' || location[objectId.Length] == '\\')) {
                location = location.Substring(objectId.Length + 1);
            }
            return location;
        }
        public Color? TranslateColor(int color) {
            // Zero means no color, so an input of 0 can never come back as black.
            if (color == 0) {
                return null;
            } else {
                // The packed value is rebuilt with alpha 255, so whatever sits in the input's
                // alpha bits the result is opaque.
                return Color.FromArgb(255, Color.FromArgb(color));
            }
        }
    }
}
