/*
 * Imports an XML map file into the context. The file is deserialized into a map object, and its
 * root node is walked recursively. Each node becomes a thought whose name, colours, link, rich
 * content or attached image come from that node's fields. Children are imported and handed to the
 * context before their parent. Every child links itself to its parent's Id before the parent is
 * added. Text constants, including log text, are stored encoded and decoded at run time by
 * DecodeString.
 */
namespace WelreLio._xx__x_x__xx_x___x_xx_.___xxxxxxx__xxxxx__x___._______xxx__xxx_xxx_xx_ {
  using MMclasses;
  using System;
  using System.IO;
  using System.Text.RegularExpressions;
  using System.Xml;
  using System.Xml.Serialization;
  using WelreLio;
  using WelreLio._x_______xxx_xxx__x_x_;
  using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
  using WelreLio._xx__xx__xxxx_xxxxx_xxx_;

  public class ____xxxx_x_xx_xx__xxxx_ : _x_xxx______xxx___ {
    public override string ____xx__xx____x_x__x__x { get { return DecodeString("<\u00f3\u00ed\u00ea\u00db\u00f4\u00ca\u00cf", "\u00e5\u00b6J\u0093\u00c6\u00df\u0095Q(\u00cd8}\u0081)\u00b3\u00ac\u00b8"); } }
    public override bool __x___x_xxxxxxx__x_x__x { get { return true; } }

    protected static readonly _x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger _x___xxxxx___x__x_xx__xx = _x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x._xx_x___x_x__x_____xxx_(DecodeString("\u000b\u000e\u00086\t\u00e3\u00e0\u00fe\u00b9\u00dd\u00ca\u00de\u00d6\u0094\u0085\u00a9\u00bb\u00b7\u0098\u009c\u0088\u009a\u0098ooj8^KED\\23+\'/M,\u0003\u001d\u001a\u00cb\u00e4\u00fa\u00ff\u00e1\u00c6\u00de\u00c1\u00db\u00b7\u00b8\u00b6\u00a8", ""));
    private static readonly string UntitledName = DecodeString("", "\u0098T\u00a6L )L\u008f\u0081=\u00a3Qj\u00ca");

    /// <summary>
    /// The seed is the sum of the key's first four characters. Each character is XORed with (seed +
    /// i * 7) % 255, because % binds tighter than ^. For example, with a seed of 400, position 0 is
    /// XORed with 145 and position 1 with 152. Applying the same key twice gives back the input.
    /// </summary>
    private static string DecodeString(string text, string key) {
        char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (Int32 i = 0; i < chars.Length; i++) { chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255); }
        return new String(chars); }

    public override String[] _xxx__xx__x__x___xxx__x_ { get { return new String[] { DecodeString("\u0084\u009d", "\u008a9\u00b2s\u00dc\u00bb\u0082\u00c0+\u00ab>") }; } }

    /// <summary>
    /// The name comes from the file name alone, so "maps/plan.xml" gives "plan". The returned
    /// result carries a single link from the new Guid to parentId.
    /// </summary>
    public override __xx____x_x__xx_____xx_x _x_x_x_x_xxxx_xxxxxx(String filePath, String title, Guid parentId) { return __xx____x_x__xx_____xx_x._x_xx_x___xxx_x___xx_x(Guid.NewGuid(), Path.GetFileNameWithoutExtension(filePath), parentId); }

    public override ___xx_xx_x_xx_xx_x_x___x ____xx__xxx_xxxxx_(_xxx_xxx__x___xx___x_xxx context) {
      map document;
      // The stream is closed before any node is imported, so the whole file is read into memory
      // first.
      using (FileStream stream = new FileStream(context.__x_x___x_xxx__xx______, FileMode.Open, FileAccess.Read)) { XmlSerializer serializer = new XmlSerializer(typeof(map)); document = (map)serializer.Deserialize(stream); }
      // The root is imported with Guid.Empty as its parent, so no parent link is created for it.
      return ___xx_xx_x_xx_xx_x_x___x.______xxxxxx_xx__x_x___x(ImportNode(document.node, Guid.Empty, context), 0);
    }

    /// <summary>
    /// Recursive and depth-first. It returns the Id of the thought built from source.
    /// </summary>
    private Guid ImportNode(node source, Guid parentId, _xxx_xxx__x___xx___x_xxx context) {
      String name = source.TEXT;
      // A node with no TEXT gets UntitledName so the thought always has a name.
      if (String.IsNullOrEmpty(name)) { name = UntitledName; }

      ____x_xxx_x_xxxxxx_x_x_ thought = __xx_xxxx_x_xxx_x___xx(name, context.__xxx___x_xx_x_x_xxx__x);
      if (source.Richcontent != null) {
        // When an image is found, the rich content's plain text joins the name. Otherwise the raw
        // inner XML is passed to the context with the thought's Id.
        if (TryAttachImage(source.Richcontent.InnerXml, ((____xx__x_x_x_x__xxxxx_)thought).Id, context)) {
          thought.______xxxxx_x_x_x_xx_xx = new _xx_x___xxx__xx___x__.__xx_x_xx_x__x___x_x__(__x__xx_x____x__x_x__x_x.Attachment, __xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_._______xx__x__x_x_x__xx, 1, false, false, 0, null);
          String text = GetPlainText(source.Richcontent);
          if (!String.IsNullOrWhiteSpace(text)) {
            // A name still equal to UntitledName is replaced outright; any other name gets the
            // decoded separator and the text appended.
            if (thought.Name == UntitledName) {
              thought.Name = text;
            } else { thought.Name += DecodeString("x", "j\u00ba\u00f6<\u0019\u00cb\u00a6\u00ba") + text; }
            // Names are capped at 1024 characters after the text is merged.
            if (thought.Name.Length > 1024) { thought.Name = thought.Name.Substring(0, 1024); }
          }
        } else { context._x__x__x_x_x__x_x___(source.Richcontent.InnerXml, ((____xx__x_x_x_x__xxxxx_)thought).Id); }
      }

      thought._xx___xxx_x_x__x_x_xxx = ParseColor(source.COLOR);
      thought.___x___xxxx_x_xxx__xx___ = ParseColor(source.BACKGROUND_COLOR);
      // The same LINK value is passed as both of the first two arguments.
      if (source.LINK != null) { context._xxx__x_xx___xx_xx_xx__(source.LINK, source.LINK, ((____xx__x_x_x_x__xxxxx_)thought).Id, true); }
      // Only items of type node are recursed into; other item types are skipped.
      if (source.Items != null) { foreach (Object item in source.Items) { if (item is node) { ImportNode((node)item, ((____xx__x_x_x_x__xxxxx_)thought).Id, context); } } }
      context.___xxxx_x_____xxxx_x___x(thought);
      // The parent test sits after the context call above, so a link is only made for a thought
      // already handed to the context.
      if (parentId != default(Guid)) { context.__x___xx_x___x__x__x_(parentId, ((____xx__x_x_x_x__xxxxx_)thought).Id, ___xxxxxxx____x___xxxx_._______xx_x__xx_x_xxx_, ___x_xx__xxxxxxx_x__x._xxx__xx_____xx___x_x_x_, null, null, null, ____xx_x_xxx__x__xx__x_x._x__xx_xx_x_xxx__x_xxx_); }
      return ((____xx__x_x_x_x__xxxxx_)thought).Id;
    }

    private _x_x_xxxxx___x_xx_xx____? ParseColor(String value) {
      // null and one decoded marker value yield no colour. Otherwise the first character is
      // dropped and the rest is parsed as hex, so "#ff0000" gives 16711680. Text that isn't valid
      // hex makes Convert.ToInt32 throw.
      if (value != null && value != DecodeString("jd||", "\u008f\u00aa\u00de\u00eal\u00bf&\u0017\u00c6m\u00b2")) { return _x_x_xxxxx___x_xx_xx____.__x___xxxxx_xxx__xx_x__(Convert.ToInt32(value.Substring(1), 16)); }
      return null;
    }

    private String GetPlainText(XmlElement element) {
      // The inner text goes through one regex replacement and then loses every occurrence of one
      // character; all three strings are decoded here.
      String text = element.InnerText; RegexOptions options = RegexOptions.None; Regex regex = new Regex(DecodeString("", "}s]\u00fc\u00c8\u00f3\u0096\u00a9w"), options); text = regex.Replace(text, DecodeString("\x22", "\u0092P\u00ddA,\u0094\u00c94DmS\u00b4q"));
      text = text.Replace(DecodeString("\u0099", "c*\u00c6?\u00e8\u00e0~\u00df"), "");
      return text;
    }

    /// <summary>
    /// The rich content is wrapped between two decoded strings and loaded as one XmlDocument.
    /// </summary>
    private bool TryAttachImage(String richContent, Guid thoughtId, _xxx_xxx__x___xx___x_xxx context) { try { XmlDocument document = new XmlDocument(); XmlNodeList elements; using (TextReader reader = new StringReader(DecodeString("\u007f8>7+X", "]\u00fbi\u0080\u00a48\u00d8\u00ed") + richContent + DecodeString("NV\u00f2\u00e8\u00e1\u00e1\u00a2", "n\u000e\u00f1\u0004\"\u00b7AG\u00db\u00f2"))) { document.Load(reader); }
      // Every element with the decoded tag name is scanned for an attribute with the decoded name.
      // The first one whose value resolves inside the image folder wins.
      elements = document.GetElementsByTagName(DecodeString("\u00ad\u00a6\u00b5", "")); for (Int32 i = 0; i < elements.Count; i++) { XmlNode element = elements[i]; for (Int32 j = 0; j < element.Attributes.Count; j++) { if (element.Attributes[j].Name == DecodeString("V^P", "\u00a6\u0018\u0012T\u00f9\u009e\u00cfB\u00c3\u0009\u00a7\u00c8\u00b2")) {
      // GetFullPath resolves ".." before the check, so a value like "../y.png" under folder
      // "/d/img" becomes "/d/y.png" and is skipped. FileInfo.Length throws for a missing file,
      // which lands in the catch.
      String imageFolder = Path.GetFullPath(Path.Combine(context.__x_x___x_xxx__xx______, DecodeString("\u00d5-", ""))); String imagePath = Path.GetFullPath(Path.Combine(imageFolder, element.Attributes[j].Value)); if (!IsInsideFolder(imageFolder, imagePath)) { continue; } FileInfo imageFile = new FileInfo(imagePath); context.____xxxx__x__x__x__xxx_(imagePath, __xxxx__x_xx__xxx_xx__xx.___xxxxx___xx____xxxx_x_._______xx__x__x_x_x__xx, imageFile.Length, thoughtId, true); return true; } } } }
      catch { _x___xxxxx___x__x_xx__xx.___x_____xx_x__x____xx__(_x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(DecodeString("\u00a3\u008d\u009a\u0096gm0tqKZVH5!!1}\u000b\u0005\u0017Y\u00ef\u00e1\u00ae\u00e1\u00f4\u00c6\u008a\u00d8\u00d5\u00de\u00a1\u00a8\u00f4\u00ab\u0083\u009d\u0098\u0084\u00d0", ""), new Object[] { }), 176); }
      // Reached when no attribute qualifies, or after a failure was logged by the catch.
      return false;
    }

    /// <summary>
    /// The trailing separator stops a sibling folder from matching. Folder "/a/img" gives root
    /// "/a/img/", which "/a/img2/x.png" doesn't start with. The comparison is ordinal, so it is
    /// case-sensitive.
    /// </summary>
    private static bool IsInsideFolder(String folder, String path) {
      String root = folder.EndsWith(Path.DirectorySeparatorChar) ? folder : folder + Path.DirectorySeparatorChar;
      return path.StartsWith(root, StringComparison.Ordinal);
    }
  }
} // namespace
