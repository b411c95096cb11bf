/*
 * Base class for importers that turn a source file or folder into new thought entities. Each
 * subclass supplies its display name, file extensions and conversion flag, and implements the
 * initialize and convert steps. Every sync and async method is implemented by calling its partner,
 * so a subclass that overrides neither method of a pair would loop until the stack overflows.
 * Subclasses share two helpers: one rewrites HTML notes, turning brain links and embedded images
 * into this store's link and file forms; the other builds a plain thought.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using WelreLio.Client;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Sys;
using WelreLio.Sys.Xml;

namespace WelreLio.Core.DataExchange.Converters
{
    public abstract class ConverterBase
    {
        public virtual string BrainExistsLocalizationId
        {
            get { return "Import.BrainAlreadyExists"; }
        }

        public abstract String DisplayName
        {
            get;
        }

        public abstract bool IsConversion
        {
            get;
        }

        public abstract String[] FileExtensions
        {
            get;
        }

        public virtual string Icon
        {
            get { return ""; }
        }

        public virtual string Description
        {
            get { return ""; }
        }

        public virtual ImportType ImportType
        {
            get { return ImportType.Other; }
        }

        public virtual Microsoft.Maui.Storage.PickOptions FilePickOptions
        {
            get { return null; }
        }

        // A converter overrides either the synchronous or the asynchronous pair; each of the pair
        // it leaves runs the other one.
        public virtual InitializationResult Initialize(string sourcePath, string workingDirectory, Guid userId)
        {
            // Blocks on the async version; this only ends if the subclass overrides
            // InitializeAsync.
            return InitializeAsync(sourcePath, workingDirectory, userId).GetAwaiter().GetResult();
        }

        public virtual ConversionResult Convert(ConversionJob conversionJob)
        {
            return ConvertAsync(conversionJob).GetAwaiter().GetResult();
        }

        public virtual Task<InitializationResult> InitializeAsync(string sourcePath, string workingDirectory, Guid userId)
        {
            return Task.FromResult(Initialize(sourcePath, workingDirectory, userId));
        }

        public virtual Task<ConversionResult> ConvertAsync(ConversionJob conversionJob)
        {
            return Task.FromResult(Convert(conversionJob));
        }

        /// <summary>
        /// Rewrites one note's HTML and returns the new text. When a dictionary is passed, it also
        /// records each old image file name against its new file name, so the caller can copy the
        /// files. Without a dictionary, image tags are left unchanged.
        /// </summary>
        protected string ConvertNotesText(string notesStr, Attachment attachment, Dictionary<string, string> assetToNewFileNameWithExt = null)
        {
            // Pull out the HTML that is inside the body tag.
            Regex regex = new Regex(@"<body>([\S\s]*)<\/body>");
            // The greedy pattern spans from the first body tag to the last closing one; if there
            // is no body tag, the whole string is kept.
            var match = regex.Match(notesStr);
            if (match != null && match.Success && match.Groups.Count >= 2)
            {
                notesStr = match.Groups[1].Value;
            }
            notesStr = HtmlUtility.ConvertParagraphAndBreakTags(notesStr);
            notesStr = HtmlUtility.RemoveClassesAndStyles(notesStr);
            notesStr = HtmlUtility.ConvertDoubleBreakToParagraph(notesStr);
            notesStr = HtmlUtility.ConvertNonbreakingSpaceCharacter(notesStr);


            // Search for links and convert those to our links.
            Regex regexHrefLinks = new Regex("<a href=\"brain:\\/\\/(.*?)/(.*?)\">(.*?)</a>");
            var hrefMatches = regexHrefLinks.Matches(notesStr);
            foreach (Match match1 in hrefMatches)
            {
                if (match1.Success)
                {
                    string matchValue = match1.Value;
                    string localBrainId = null;
                    string guidString = null;
                    string linkName = null;
                    if (match1.Groups.Count >= 3)
                    {
                        localBrainId = match1.Groups[1].Value;
                        guidString = match1.Groups[2].Value;
                        linkName = match1.Groups[3].Value;
                    }
                    if (localBrainId != null && guidString != null && linkName != null)
                    {
                        // See if that this is our own Brain.
                        Guid brainIdGuid = default(Guid);
                        Guid thoughtIdGuid = default(Guid);
                        try
                        {
                            // A failed parse leaves the value as Guid.Empty, so the check below
                            // leaves that link untouched.
                            Guid.TryParse(localBrainId, out brainIdGuid);
                            Guid.TryParse(guidString, out thoughtIdGuid);
                        }
                        catch
                        {
                        }
                        // Both ids must parse for the link to be rewritten; for example, a link
                        // whose item part is not a GUID stays as it is.
                        if (brainIdGuid != Guid.Empty && thoughtIdGuid != Guid.Empty)
                        {
                            localBrainId = GuidUtility.ToShortGuid(brainIdGuid);
                            // The new item id is derived from the linked store's id and the
                            // original id text, as that store's import derived it, so every link to
                            // the same source item resolves to the same new id.
                            thoughtIdGuid = GuidUtility.Create(brainIdGuid, guidString);
                            guidString = GuidUtility.ToShortGuid(thoughtIdGuid);
                            var name = BrainContext.MakeHumanReadable(linkName); // The name can only contain certain characters. Anything else is removed.
                            string newLinkString;
                            // A link into the attachment's own store uses the short form without
                            // the store id; a link to any other store keeps the store id behind a
                            // "local" prefix.
                            if (brainIdGuid == attachment.BrainId)
                            {
                                newLinkString = $"<a href=\"brain://{guidString}/{name}\" class=\"thought-link\">{linkName}</a>";
                            }
                            else
                            {
                                newLinkString = $"<a href=\"brain://local/{localBrainId}/{guidString}/{name}\" class=\"thought-link\">{linkName}</a>";
                            }
                            // Replace the matching string with the new one.
                            notesStr = notesStr.Replace(matchValue, newLinkString);
                        }
                    }
                }
            }
            if (assetToNewFileNameWithExt != null)
            {
                // Search for resource links and convert those to our links.
                Regex resourceLinkRegex = new Regex("<img .*?src=\"<!--thoughtBaseURL-->PersonalBrain.*?/(.*?)\".*?/>");
                var resourceMatches = resourceLinkRegex.Matches(notesStr);
                foreach (Match match1 in resourceMatches)
                {
                    if (match1.Success)
                    {
                        string matchValue = match1.Value;
                        string fileNameAndExtension = null;
                        if (match1.Groups.Count >= 2)
                        {
                            fileNameAndExtension = match1.Groups[1].Value;
                        }
                        if (fileNameAndExtension != null)
                        {
                            // The new file name comes from the source id and the old file name, so
                            // the same image in the same source always gets the same name, and the
                            // extension is kept. For example, "pic.png" becomes "<guid>.png".
                            var fileGuid = GuidUtility.Create(attachment.SourceId, fileNameAndExtension);
                            var extension = Path.GetExtension(fileNameAndExtension);
                            var newFileNameWithExt = fileGuid.ToString() + extension;
                            // Add this mapping to the dictionary.
                            assetToNewFileNameWithExt[fileNameAndExtension] = newFileNameWithExt;

                            // Format the string to the one we understand.
                            var newResourceFileString = "<!--BrainNotesBase-->/" + newFileNameWithExt;
                            // The rebuilt tag keeps only src; any other attributes of the original
                            // img tag are dropped.
                            var newResourceLinkString = $"<img src=\"{newResourceFileString}\"/>";
                            // Replace the matching string with the new one.
                            notesStr = notesStr.Replace(matchValue, newResourceLinkString);
                        }
                    }
                }
            }
            return notesStr;
        }

        public Thought CreateSimpleThought(string name, Guid brainId)
        {
            // Names longer than 1024 characters are cut to their first 1024.
            if (name.Length > 1024)
            {
                name = name.Substring(0, 1024);
            }
            var thought = Thought.CreateNew(name);
            thought.BrainId = brainId;
            thought.Kind = ThoughtKind.Normal;
            thought.ThoughtIconInfo = new ThoughtIconInfo(ThoughtIconType.Standard, "", 0, false, false);
            return thought;
        }
    }
}
