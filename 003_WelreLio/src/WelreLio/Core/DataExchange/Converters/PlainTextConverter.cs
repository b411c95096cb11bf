using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.IO;
using System.Text;
using WelreLio.Sys;
using WelreLio.Graphics;
using WelreLio.Core.Model;
using WelreLio.Client;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// The PlainTextConverter imports data from a PlainText file formatted as an outline.
    /// </summary>
    public class PlainTextConverter : ConverterBase
    {
        /// <summary>
        /// This is null when built with the parameterless constructor, and then no names are
        /// matched against existing thoughts.
        /// </summary>
        private BrainContext brainContext { get; set; }

        #region Public Methods

        public override string DisplayName
        {
            get { return "Text Outline"; }
        }

        public override bool IsConversion
        {
            get { return true; }
        }

        /// <summary>
        /// Get the accepted file extensions. 
        /// </summary>
        public override String[] FileExtensions
        {
            get { return new String[] { "txt" }; }
        }

        public PlainTextConverter() { }
        public PlainTextConverter(BrainContext brainContext)
        {
            this.brainContext = brainContext;
        }

        /// <summary>
        /// Initializes the converter based on the given source and destination paths.
        /// </summary>
		public override InitializationResult Initialize(String sourcePath, String workingDirectory, Guid userId)
		{
            // A new Guid is made on every call, and the name is the source file name without its
            // extension.
            return InitializationResult.CreateSuccessWithNewUser(Guid.NewGuid(), Path.GetFileNameWithoutExtension(sourcePath), userId);
		}

        /// <summary>
        /// Start the conversion of welrelio at the path given during the Initialize method in the destination path
        /// created as well as in the initialize.
        /// </summary>
        public override ConversionResult Convert(ConversionJob conversionJob)
        {
            string textLine;
            //store in reverse order the topics currently hierarchized
            Stack<Guid> hierarchyStack = new Stack<Guid>();
            //stores the id's of the thoughts and labels from the import, 
            //so that the same thought can have several parents
            Dictionary<string, Guid> dicThoughtId = new Dictionary<string, Guid>();
            //so that the same thought can have several labels
            Dictionary<string, Guid> dicLabelId = new Dictionary<string, Guid>();

            //line number for exceptions
            int lineNumber = 0;

            //for temporary variables
            int currentTabulations = -1;
            int previousTabulations = -1;
            char firstChar;

            Guid previousThought = Guid.Empty;
            StringBuilder stringCacheAsHTML = null;

            using (StreamReader reader = new StreamReader(conversionJob.SourcePath))
            {
                while ((textLine = reader.ReadLine()) != null)
                {
                    lineNumber++;
                    //count the tabulations at the beginning of the line
                    currentTabulations = 0;
                    // Only leading tab characters count toward depth; leading spaces do not.
                    for (int i = 0; i < textLine.Length; i++)
                    {
                        if (textLine[i] != '\t')
                            break;
                        currentTabulations ++;

                    }
                    //remove all tabulations and trailing white characters in those line 
                    string lineFormatted = textLine.Trim();
                    //parse lines only if they are not empty
                    if (lineFormatted.Length != 0)
                    {
                        // A line may be at most one level deeper than the previous non-blank line.
                        // previousTabulations starts at -1, so the first line must have no tabs.
                        // For example, previous 1 and current 3 throws.
                        if (currentTabulations > previousTabulations + 1)
                            throw new Exception("Too many tabs in line #" + lineNumber);
                        firstChar = lineFormatted[0];
                        // lineContent drops the marker character. Thought lines use the whole
                        // lineFormatted instead, since their first character is part of the name.
                        string lineContent = lineFormatted.Substring(1).Trim();
                        // Any line that is not a note closes the pending note, so consecutive note
                        // lines form one note.
                        if (firstChar != '-')
                        {
                            if (null != stringCacheAsHTML)
                            {
                                //write the notes in a thought when needed
                                conversionJob.AddNote(stringCacheAsHTML.ToString(), previousThought);
                                stringCacheAsHTML = null;
                            }
                        }
                        switch (firstChar)
                        {
                            //Case label
                            case '#':
                                Guid labelId;

                                //keep the hierarchyStatick's and currentTabulation's head consistent
                                for (int i = 0; i < (previousTabulations - currentTabulations + 1); i++)
                                {
                                    hierarchyStack.Pop();
                                }

                                // A label name already used for a thought reuses that thought;
                                // otherwise there is one label per distinct name. A label line
                                // never sets previousThought, so a following note or url goes to
                                // the last thought line.
                                if (dicThoughtId.ContainsKey(lineContent))
                                    labelId = dicThoughtId[lineContent];
                                else if (dicLabelId.ContainsKey(lineContent))
                                    labelId = dicLabelId[lineContent];
                                else
                                {
                                    Thought labelAsThought = CreateSimpleThoughtWithLabel(lineContent, conversionJob.DestinationBrainId);
                                    labelId = labelAsThought.Id;
                                    dicLabelId.Add(lineContent, labelAsThought.Id);
                                    conversionJob.AddEntity(labelAsThought);
                                }

                                // Only an item on the first level has no parent to link to.
                                if (hierarchyStack.Count > 0)
                                {
                                    conversionJob.AddLink(hierarchyStack.Peek(), labelId);
                                }
                                hierarchyStack.Push(labelId);
                                break;
                            //Case url
                            case '+':
                            //Case notes
                            case '-':
                                //notes and url need to be positioned after a thought
                                //hyperlink should be represented in its own line
                                //only hyperlink are supported in the plain text and accepted format
                                //this is an issue with the plain text format that should be corrected in a future version
                                if ((previousThought == Guid.Empty) || (currentTabulations < previousTabulations))
                                    throw new Exception("Link or note position is illegal, in line #" + lineNumber);

                                //don't take the ' ' character into account
                                currentTabulations = ((previousTabulations + 1 == currentTabulations) ? currentTabulations - 1: currentTabulations);
                                //Hyperlink
                                if (firstChar == '+')
                                {
                                    // A url or note may sit at the previous line's level or one
                                    // deeper. The deeper one is counted at the previous level, so
                                    // previousTabulations and the stack stay as they were.
                                    conversionJob.AddExternalAttachment(lineContent, lineContent, previousThought, true);
                                }
                                else
                                {
                                    //Check if there are already text contained in the string stream
                                    if (null == stringCacheAsHTML)
                                    {
                                        stringCacheAsHTML = new StringBuilder();
                                    }

                                    // Each note line becomes one paragraph, so lines a and b give
                                    // <p>a</p><p>b</p>. The text is inserted as it stands.
                                    stringCacheAsHTML.Append("<p>" + lineContent + "</p>");
                                }
                                break;
                            default:
                                //keep the previousThought's tail value consistent
                                for (int i = 0; i < (previousTabulations - currentTabulations + 1); i++)
                                {
                                    hierarchyStack.Pop();
                                }

                                // A line matching an earlier label's text reuses that label
                                // instead of creating a thought.
                                if (!dicLabelId.ContainsKey(lineFormatted)) //does not handle duplicated thoughts
                                {
                                    Thought thought = CreateSimpleThoughtWithLabel(lineFormatted, conversionJob.DestinationBrainId);
                                    // Only the first id of a repeated line is kept, so a later
                                    // label line with that text links to the first one.
                                    if (!dicThoughtId.ContainsKey(lineFormatted))
                                        dicThoughtId.Add(lineFormatted, thought.Id);

                                    conversionJob.AddEntity(thought);
                                    previousThought = thought.Id;
                                }
                                else //if the thought is already in the label's list
                                {
                                    previousThought = dicLabelId[lineFormatted];
                                }

                                if (hierarchyStack.Count > 0)
                                {
                                    conversionJob.AddLink(hierarchyStack.Peek(), previousThought);
                                }
                                hierarchyStack.Push(previousThought);
                                break;
                        }
                        //save the tabulations for reference
                        previousTabulations = currentTabulations;
                    }
                }
                // Notes at the end of the file have no closing line after them, so they are
                // written here.
                if (null != stringCacheAsHTML)
                {
                    //write the notes in a thought when needed
                    conversionJob.AddNote(stringCacheAsHTML.ToString(), previousThought);
                    stringCacheAsHTML = null;
                }
            }
            // No home thought is reported; Guid.Empty is passed.
            return ConversionResult.CreateSuccess(Guid.Empty, 0);
        }

        /// <summary>
        /// Parse the textline to get the thought's name and its optional label.
        /// </summary>
        protected Thought CreateSimpleThoughtWithLabel(string textLine, Guid brainId)
        {
            //look for a link inside the thought's label
            string[] thoughtNamePart = textLine.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            //trim white character to keep the Data base clean, does not create copies of the same thought when they are not the same number of tabulation.
            String name = thoughtNamePart[0].Trim();

            // Empty pieces are dropped, so |b names the thought b with no label. Text after a
            // second bar is ignored, so a|b|c gives name a and label b.
            String label = null;
            if (thoughtNamePart.Length > 1)
            {
                //if there is a '|', take the second one out for the label
                label = thoughtNamePart[1].Trim();
            }

            // With a brain context, an existing thought of the same name lends its id, so the
            // parsed thought carries that id instead of a new one.
            Thought parsedThought = CreateSimpleThought(name, brainId);
            if (null != brainContext)
            {
                Thought exisitingThought = brainContext.GetThoughtByNameOrNull(name);
                if (null != exisitingThought)
                    parsedThought.Id = exisitingThought.Id;
            }
            // A whitespace-only second piece trims to empty and sets no label.
            if (null != label && label.Length > 0)
            {
                //use the second part as a label if they are more than one
                parsedThought.Label = label;
            }
            return parsedThought;
        }

        #endregion

        #region Static

        /// <summary>
        /// A really simplistic test to see if the thing is what we call plain text. 
        /// The truth is we dont have a proper standard to test for except a specific xml one.
        /// The other issue is that the custom is to follow this simple line logic that we do here.
        /// It also tries to test that its not the other special one we have (the xml export format)
        /// </summary>
        public static Boolean CanTryParse(String s)
        {
            if (s == null)
                return false;
            if (IsXmlFromWelreLio8(s))
                return false;
            // The text needs at least one newline: a gives false, while a followed by a newline
            // splits into two pieces and gives true.
            if (s.Split('\n').Length < 2)
                return false;
            return true;
        }

        public static Boolean IsXmlFromWelreLio8(String s)
        {
            // Both must hold: the exact declaration at the very start, compared case-sensitively
            // with no leading whitespace, and the BrainData doctype anywhere in the text.
            if (s.StartsWith(@"<?xml version=""1.0"" encoding=""UTF-8""?>") && s.IndexOf(@"<!DOCTYPE BrainData SYSTEM ""http://www.mindgraph.example/dtd/BrainData1.dtd"">") != -1)
                return true;

            return false;
        }
        #endregion
    }
}
