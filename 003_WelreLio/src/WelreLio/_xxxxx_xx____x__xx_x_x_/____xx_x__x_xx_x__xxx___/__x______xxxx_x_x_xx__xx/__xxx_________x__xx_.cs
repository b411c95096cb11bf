/*
 * Reads a zipped map package and either turns its topic tree into thoughts through an import
 * context or flattens it into plain text. LoadMap is the shared first step: it extracts the
 * stream, deserializes the map document with XmlSerializer and, unless told to keep them, deletes
 * the extracted files. The import entry point calls ImportTopic on the root topic. ImportTopic
 * recurses through floating topics and subtopics, adds each thought to the context and links it to
 * its parent. Only after that are links created for the map's relationships. ImportTopic also
 * writes the instance fields rootThoughtId and floatingThoughtIds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using CSharpMath;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio.____x___xx__xxxxx__xxxxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___.__x______xxxx_x_x_xx__xx
{
	public class __xxx_________x__xx_ : _xx__x__x__xx___xx___xxx
	{
		/// <summary>
		/// Set by ImportTopic to the id of the topic imported with Guid.Empty as its parent.
		/// </summary>
		private Guid rootThoughtId;

		/// <summary>
		/// These overrides return constants, but because they are expression-bodied, each access
		/// runs DecodeString again, and the array property builds a new array every time.
		/// </summary>
		public override string _xxxx_xx_xxx_____x_x => DecodeString(".", "û\u0084ûÛO_ Úª§");
		public override bool __xxxx_x_x_x_x_x____xxxx => true;
		public override string[] __x_x_x_x_xxxxx_xxxxx__ => new[] { DecodeString("'<9/", "\u0087J[\u001DJ<ùì") };


		/// <summary>
		/// Builds the result without opening the file: it gets a new Guid, the given brainId and
		/// the file name with directory and extension removed, so C:\maps\plan.mmap yields plan.
		/// </summary>
		public override __x___x___x_xxx_xxxx_ _x_xxxxxxx__x_x___xx__x(string filePath, string description, Guid brainId)
		{
			return __x___x___x_xxx_xxxx_.___x_xx___xxx_xx__xxxx__(Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), brainId);
		}

		/// <summary>
		/// With keepFiles false, the package goes into a fresh Guid-named subfolder of
		/// filesDirectory, so repeated loads never share a folder, and that subfolder is deleted
		/// once the map is read.
		/// </summary>
		private MMAPclasses.Map LoadMap(Stream mapStream, string filesDirectory, bool keepFiles = false)
		{
			// unzip the mmap file into the files dir (an import keeps the files in it, where its attachments are read from);
			var root = keepFiles ? filesDirectory : Path.Combine(filesDirectory, Guid.NewGuid().ToString());
			_xx___x___xxxxxx_xxxxxx._xxxxx_x__x_x___xxxx____._xxxxxxx_x_xxx__xx_xx_x(mapStream, root);

			MMAPclasses.Map map;
			// The document named by MapDocumentFileName must exist in the extracted folder;
			// otherwise FileStream throws to the caller.
			using (var fileStream = new FileStream(Path.Combine(root, MapDocumentFileName), FileMode.Open, FileAccess.Read))
			{
				var serializer = new XmlSerializer(typeof(MMAPclasses.Map));
				map = (MMAPclasses.Map)serializer.Deserialize(fileStream);
			}

			// A failed cleanup is only logged, together with the folder path, so the caller still
			// receives the map.
			try
			{
				if (!keepFiles) _xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__._____x_x_x___x_x_xxx_xxx(root, true);
			}
			catch
			{
				__xxx_xx__x__xx__xxx__.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
					DecodeString("mSP,\"*u(\u000CJ\u0015\u001D\u0013ãùñ»ÖÌÝÇÑ·\u00AD¡£Á\u008C\u0086\u0084\u0098fx|hX\u0008", "Ã\u0010\u001F8®³´À") + root + DecodeString("\u007F", "")));
			}

			return map;
		}

		/// <summary>
		/// Flattens the whole topic tree into one string with a stack instead of recursion, so deep
		/// trees do not grow the call stack. Each topic's own content is appended when it is
		/// popped. Its children are pushed first but popped later, and because a stack reverses
		/// order, floating topics come out before subtopics and siblings come out last to first.
		/// For a root R with subtopics A and B and floating topic F, the order is R, F, B, A.
		/// </summary>
		public string __x_xx_x___xx_xx__x_____(Stream mapStream, string filesDirectory)
		{
			var map = LoadMap(mapStream, filesDirectory);
			var sb = new StringBuilder();

			Stack<MMAPclasses.Topic> stack = new Stack<MMAPclasses.Topic>();
			// A map without OneTopic throws NullReferenceException here, and a null root topic
			// fails on the first pop.
			stack.Push(map.OneTopic.Topic);

			while (!stack.IsEmpty())
			{
				var topic = stack.Pop();
				if (topic.SubTopics != null)
				{
					foreach (var x in topic.SubTopics.Topic)
					{
						stack.Push(x);
					}
				}

				if (topic.FloatingTopics != null)
				{
					foreach (var x in topic.FloatingTopics.Topic)
					{
						stack.Push(x);
					}
				}

				if (topic.Text != null)
				{
					sb.Append(topic.Text.PlainText + DecodeString("\u0013", ""));
				}

				// Notes count only when the whole chain down to InnerXml is non-null. The helper
				// gets the flags false, false, true here, while the import path passes true for
				// all three.
				if (topic.NotesGroup?.NotesXhtmlData?.Any?.InnerXml != null)
				{
					var note = Keza.______xx____xxx___x_____._xxxx___xxx__x_xxx_x_x__._xx_xx_x_xxx_xxx___xxxxx(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, false, false, true);
					sb.Append(note + DecodeString("¾", "\u00812Ø(\u001FÕ/¤<\n"));
				}

				if (topic.Hyperlink?.Url != null)
				{
					sb.Append(DecodeString("!", "Cì\u0081È¬\nh\u0014¢Sô\rÆ¿o") + topic.Hyperlink.Url + DecodeString("\u0001K", "") + topic.Hyperlink.Name + DecodeString("y", "±\u0011Ð¼\nÒcZ_Ð\u0098") + DecodeString("Ï", "3-\u0098Ìø©Æ0\u0087\u009E¶~Ðs"));
				}

				// Only attachments of type File contribute, and only their file name is written.
				if (topic.AttachmentGroup?.AttachmentData != null)
					foreach (var x in topic.AttachmentGroup.AttachmentData)
					{
						if (x.Type == MMAPclasses.DataType.File)
						{
							sb.Append(x.FileName + DecodeString("y", "ö°Ê\u0001/"));
						}
					}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Extraction goes to the context's files folder with keepFiles true, because ImportTopic
		/// resolves attachment and image paths against that same folder. Topics must be imported
		/// before relationships, because relationship endpoints are looked up through the same id
		/// mapping that ImportTopic used for thought ids. The result carries the root thought id
		/// and 0.
		/// </summary>
		public override ___xx_x_x_x_____x_x__ _xxxx__xx___x__xxx__x_xx(_xxx___x_xxxx__x__xx__x_ context)
		{
			MMAPclasses.Map map;
			using (Stream fileStream = File.OpenRead(context._xxx____x__x__xxx_xxx_x))
			{
				map = LoadMap(fileStream,
					context.__x_xx_x_xx_____xxx_xx_x, true);
			}

			// Guid.Empty as the parent marks the root, so ImportTopic records it as rootThoughtId
			// and creates no parent link.
			Guid topThoughtId = ImportTopic(map.OneTopic.Topic, Guid.Empty,
				__xx_x_______xxx____x_x_.None, context);

			if (map.Relationships != null)
			{
				foreach (var relationship in map.Relationships.Relationship)
				{
					// Only the first two connection groups of each relationship are read, as
					// source and target; with fewer than two, this throws and the import stops.
					Guid x = context._x______x__x_____x___xxx(new Guid(relationship.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
					Guid y = context._x______x__x_____x___xxx(new Guid(relationship.ConnectionGroup[1].Connection.ObjectReference.OIdRef));
					// Each relationship becomes a Child link between the two mapped thoughts, with
					// the three optional values left null.
					context._x___x_x____x___xx(
					   x,
					   y,
					   ___xxxx__________x_xx_.Normal,
					   __xx_x_______xxx____x_x_.Child,
					   null,
					   null,
					   null,
					   _x_xx___x___x_xxx____xx_.Normal);
				}
			}

			return ___xx_x_x_x_____x_x__._x_xx_xxxxxxxx__xx__xx_x(topThoughtId, 0);
		}

		/// <summary>
		/// Imports one topic and everything under it, returning the new thought id. Order matters:
		/// floating topics are imported before this thought is added to the context, then the
		/// thought is added and linked to its parent, and subtopics follow with relation Child.
		/// Example: root R has floating F and subtopic S, and F has floating G. G is linked to F as
		/// Jump. F gets no link, but its id goes into floatingThoughtIds because its relation None
		/// came from the root. R becomes rootThoughtId, and then S is linked to R as Child.
		/// </summary>
		private Guid ImportTopic(MMAPclasses.Topic topic,
			Guid parentId,
			__xx_x_______xxx____x_x_ relation,
			_xxx___x_xxxx__x__xx__x_ context)
		{
			// Topics without Text get the shared UntitledName.
			string name = topic.Text == null ? UntitledName : topic.Text.PlainText;

			_x_xx__x__x____x_x_x_x thought = _x_xx_x_____xxxx__xxxx_x(name, context._x____xx_x____x_x___x_x);
			// The topic's OId must parse as a Guid, and the relationship loop relies on this same
			// context mapping. A bad OId throws outside the try below and stops the import.
			thought.Id =
			   context._x______x__x_____x___xxx(new Guid(topic.OId));
			// Colors are applied only when present, and ToColor needs at least four bytes.
			if (topic.Text != null && topic.Text.Font?.Color != null)
			{
				thought.__x_xx_x__x____xx___xx__ =
				   ToColor(topic.Text.Font.Color);
			}

			if (topic.Color != null && topic.Color.FillColor != null)
			{
				thought.___xxxxxx_x_x_xx_xx_x = ToColor(topic.Color.FillColor);
			}

			// Any exception from notes, hyperlink, attachments or image is logged and skips the
			// rest of this block, but the thought is still added and linked below.
			try
			{
				if (topic.NotesGroup != null)
				{
					var noteText = string.Empty;
					// Notes whose element name matches the decoded constant are converted from
					// their inner XML; any other element contributes only its inner text.
					if (topic.NotesGroup.NotesXhtmlData.Any.Name == DecodeString("¼¯\u008F\u0085", ""))
					{
						noteText =
						   Keza.______xx____xxx___x_____._xxxx___xxx__x_xxx_x_x__._xx_xx_x_xxx_xxx___xxxxx(
							  topic.NotesGroup.NotesXhtmlData.Any.InnerXml, true, true, true);
					}
					else
					{
						noteText = topic.NotesGroup.NotesXhtmlData.Any.InnerText;
					}

					context._xxxxxx__xx__xx_____xx(
					   noteText,
					   thought.Id);
				}


				if (topic.Hyperlink != null)
				{
					// The hyperlink URL fills both of the first two arguments; its Name is not
					// used here, unlike in the text extraction.
					context._x__x_____x_x__x_x___x_x(topic.Hyperlink.Url,
						topic.Hyperlink.Url,
						thought.Id,
						true);
				}

				if (topic.AttachmentGroup != null)
				{
					foreach (var attachment in topic.AttachmentGroup.AttachmentData)
					{
						if (attachment.Type == MMAPclasses.DataType.File)
						{
							// Item is cast to string, so a File attachment must carry its path
							// there. The part from the decoded marker onward is rebased under the
							// context's files folder. If the marker is absent, IndexOf gives -1,
							// Substring throws, and the catch below ends the block.
							var originalPath = (string)attachment.Item;
							var filepath = Path.Combine(context.__x_xx_x_xx_____xxx_xx_x,
								originalPath.Substring(
									originalPath.IndexOf(DecodeString("¾\u008A\u0084", "\u00175ò\u009DæØæÅ"))));


							// The size comes from the map's FileSize, not from the file on disk.
							context.__xx_____xx_xxxx___xx___(filepath,
								attachment.FileName,
								Convert.ToInt64(attachment.FileSize),
								thought.Id,
								false);
						}
					}
				}

				if (topic.OneImage != null &&
					topic.OneImage.Image.ImageData.ImageType == MMAPclasses.ImageType.File)
				{
					// Uses the same path rebasing as attachments, with its own marker. Here the
					// size is read from the extracted file, so a missing file throws into the
					// catch.
					var imagePath = (string)topic.OneImage.Image.ImageData.Item;
					var filepath = Path.Combine(context.__x_xx_x_xx_____xxx_xx_x,
						imagePath.Substring(
							imagePath.IndexOf(DecodeString("13\u000F", ""))));

					context.__xx_____xx_xxxx___xx___(filepath,
						_xxxxx_xx____x__xx_x_x_._xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__x___x_xx_x_x_xx_xx_,
						new FileInfo(filepath).Length,
						thought.Id,
						true);
				}
			}
			catch (Exception)
			{
				__xxx_xx__x__xx__xxx__.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(DecodeString("....", "")));
			}


			if (topic.FloatingTopics != null)
			{
				// Under ordinary topics, floating topics are linked as Jump. Under the root they
				// get relation None, which leaves them unlinked and only recorded in
				// floatingThoughtIds.
				__xx_x_______xxx____x_x_ floatingRelation = __xx_x_______xxx____x_x_.Jump;
				if (parentId == Guid.Empty)
				{
					floatingRelation = __xx_x_______xxx____x_x_.None;
				}

				foreach (var floatingTopic in topic.FloatingTopics.Topic)
				{
					ImportTopic(floatingTopic, thought.Id, floatingRelation,
						context);
				}
			}

			// The thought is added only after its floating topics, so those children reach the
			// context before their parent.
			context.___x_xx_xx__xx_x_x_x_xx_(thought);

			if (parentId == Guid.Empty)
			{
				rootThoughtId = thought.Id;
			}
			else
			{
				if (relation == __xx_x_______xxx____x_x_.None)
				{
					floatingThoughtIds.Add(thought.Id);
				}

				else
				{
					context._x___x_x____x___xx(parentId, thought.Id,
						___xxxx__________x_xx_.Normal,
						relation,
						null,
						null,
						null,
						_x_xx___x___x_xxx____xx_.Normal);
				}
			}


			if (topic.SubTopics != null)
				foreach (var subTopic in topic.SubTopics.Topic)
				{
					ImportTopic(subTopic, thought.Id,
						__xx_x_______xxx____x_x_.Child, context);
				}

			return thought.Id;
		}

		/// <summary>
		/// Only the first four characters of key count: their sum, cut to 16 bits by the char cast,
		/// is the seed. Character x of encoded is XORed with (seed + 7x) mod 255. The mask stays
		/// within 0 to 254, so only the low eight bits of each character change, and applying the
		/// method twice with the same key restores the input. With a seed of 100, positions 0, 1
		/// and 23 use masks 100, 107 and 6.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char seed =
			   (char)(key[0] + key[1] +
					  key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int x = 0; x < chars.Length; x++)
			{
				chars[x] = (char)(chars[x] ^
								  (seed + x * 7) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// Passes bytes 0 to 3 of the array, in order, to the color factory; a shorter array throws
		/// IndexOutOfRangeException.
		/// </summary>
		private ___x_x__xx___x_xxxx_xx__ ToColor(byte[] argb)
		{
			return ___x_x__xx___x_xxxx_xx__._xxxx_xxx___xxxx__x_x_x_(argb[0], argb[1],
				argb[2], argb[3]);
		}

		/// <summary>
		/// Holds the ids of floating topics under the root, filled by ImportTopic and never cleared
		/// within this class.
		/// </summary>
		private readonly List<Guid>
		   floatingThoughtIds = new List<Guid>();

		/// <summary>
		/// Static logger shared by all instances for the failures logged in LoadMap and
		/// ImportTopic.
		/// </summary>
		protected static readonly ILogger __xxx_xx__x__xx__xxx__ =
		   ___x__xxxxxx_x_x_xx_xx.___xx__x_xx__xx_xx__x_x_(DecodeString("", "Ûð ¾pÌÓ>\u0085õ"));

		/// <summary>
		/// Name given to topics that have no Text.
		/// </summary>
		private static readonly string UntitledName = DecodeString("?\u001D\téä", "¦\t\u0097$Q\u00A0Kd¬yPÏt");

		/// <summary>
		/// Name of the map document inside the extracted package, which LoadMap opens.
		/// </summary>
		private static readonly string MapDocumentFileName = DecodeString("", "9\u0017±Z\u008CÏGò");
	}
}
