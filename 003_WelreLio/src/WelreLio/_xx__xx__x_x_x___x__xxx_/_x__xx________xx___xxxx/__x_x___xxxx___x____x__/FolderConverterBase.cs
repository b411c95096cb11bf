/*
 * An abstract base for folder converters. Subclasses supply the rule-file path, the excluded
 * folder names, whether classification is per directory, and the CheckDirectory and
 * BuildAndCompress steps. The base class adds two helpers. CreateThought cleans up a name and
 * turns it into a new record bound to a brain id. ConvertContent rewrites a text body through one
 * extracting regex, three static transforms, a reference-rewriting regex pass and an optional
 * file-reference pass that fills a caller-supplied map. Patterns and text fragments are produced
 * at run time by the private Decode helper.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio.__x__x_xx____x______x_x_;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    public abstract class FolderConverterBase
    {
        /// <summary>
        /// 规则文件所在路径
        /// </summary>
        public abstract string RuleFilePath { get; }

        /// <summary>
        /// Subclasses may override this; the default text comes from Decode.
        /// </summary>
        public virtual string Description { get { return Decode("}V2&\"#p'\u001E\u0012\u0013ïÉãäøÅÏËü¸®½¡¯", "\u009CflÄ"); } }

        /// <summary>
        /// 是否以目录为单位进行分类计划
        /// </summary>
        public abstract bool ClassifyByDirectory { get; }

        /// <summary>
        /// 应该被排除的文件夹名称
        /// </summary>
        public abstract string[] ExcludedFolderNames { get; }

        /// <summary>
        /// 检查指定目录下是否存在计划
        /// </summary>
        public abstract _____xx_xx_xxxx__xx___xx CheckDirectory(string directoryPath, string name, Guid brainId);

        /// <summary>
        /// 构建并压缩租赁计划信息
        /// </summary>
        public abstract BuildResult BuildAndCompress(__x__xx__xxxx_x____x___x context);

        protected FolderConverterBase()
        {

        }

        /// <summary>
        /// The name is cleaned in a fixed order before the record is created. First it is cut to
        /// 1024 characters, then one Decode-produced fragment is removed, and then each newline and
        /// tab becomes a single space. Because the cut comes first, the stored name can end up
        /// shorter than 1024 characters.
        /// </summary>
        public WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ CreateThought(string name, Guid brainId)
        {
            if (name.Length > 1024)
            {
                name = name.Substring(0, 1024);
            }

            name = name.Replace(Decode("±", "\u0007\u00933îÉAÌÖeä6ìmí\nr"), "");

            // 去除换行符

            name = name.Replace('\n', ' ');

            // 去除制表符

            name = name.Replace('\t', ' ');

            // After the factory call, the brain id is set through a cast to another type, the Kind
            // is set to Normal, and a freshly constructed default value is attached, so callers
            // receive a ready record.
            _xx_xx_x__x_x_xx_xx_xxx_ thought = _xx_xx_x__x_x_xx_xx_xxx_.__x__xxx_x_x_x_xx__xxxx(name);

            ((_x__xxx__xxxx__x__xxxxxx)thought).BrainId = brainId;
            thought.Kind = _xx__x__x__x_xxx___xxxx_.Normal;
            thought._x__xx__x__x_xxx____x___ = new __x_xx_x___xx_______x_._xx__xx___x______x_xx(_x_x__xxx_x_______x_xxx.Default, "", 0, false, false, 0, null);
            return thought;
        }

        /// <summary>
        /// Decode gets its mask by adding the first four characters of key into one char. It then
        /// XORs each character with (mask + index*7) % 255. For example, if the four key characters
        /// add up to 100, the character at index 2 is XORed with 114. The same call applied to its
        /// own output gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char p = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] o = text.ToCharArray();

            for (int i = 0; i < o.Length; i++)
            {
                o[i] = (char)(o[i] ^ ((p + i * 7) % 255));
            }

            return new string(o);
        }

        /// <summary>
        /// The steps run in this order: strip an outer wrapper, apply three static transforms,
        /// rewrite each two-GUID reference, and then, only if fileMap is given, rewrite file
        /// references and record them in the map.
        /// </summary>
        protected string ConvertContent(string content, _xxx_x_x_xx___xxx____ source, Dictionary<string, string> fileMap = null)
        {
            var regex = new Regex(Decode("\u008DÚÐ¢´êó¹µ£«\u008D['='\rK_SG{", "Á÷¯H6ïûí\u001C"));
            var match = regex.Match(content);
            // If the first pattern matches and has a capture group, only group 1 is kept, so
            // everything outside it is thrown away before any further step.
            if (match != null && match.Success && match.Groups.Count >= 2)
            {
                content = match.Groups[1].Value;
            }
            content = __xx_x_xxx__xx_xx_xxxx_.__xxxxxx_xxx_____xxxxx(content);
            content = __xx_x_xxx__xx_xx_xxxx_._xxx_xx_x__xxx_xxx_xxx_(content);
            content = __xx_x_xxx__xx_xx_xxxx_._xxx_x_x__x_x_xxxx_x(content);

            // The matches are taken from the content as it is at this point. Replacements made
            // inside the loop do not change which matches are visited.
            var regex2 = new Regex(Decode("1u;J[UQ\u0003g.!;\u0008\u0006UYR¬¥¸¦\u0089\u0088\u0086\u009B\u0096üãóæ÷ÈÇËÒ?%p&", "L\n\u001F\u0019o\u001DN0"));

            foreach (Match item in regex2.Matches(content))
            {
                if (item.Success)
                {
                    string wholeString = item.Value;
                    string? wholeguidstring = null;
                    string? srcguidstring = null;
                    string? filename = null;
                    if (item.Groups.Count >= 3)
                    {
                        wholeguidstring = item.Groups[1].Value;
                        srcguidstring = item.Groups[2].Value;
                        filename = item.Groups[3].Value;
                    }

                    // A reference is rewritten only if both captured ids parse to non-empty GUIDs;
                    // anything else is left as it is.
                    if (wholeguidstring != null && srcguidstring != null && filename != null)
                    {
                        Guid wholeguid = Guid.Empty;
                        Guid srcguid = Guid.Empty;

                        try
                        {
                            Guid.TryParse(wholeguidstring, out wholeguid);
                            Guid.TryParse(srcguidstring, out srcguid);
                        }
                        catch
                        {
                        }

                        if (wholeguid != Guid.Empty && srcguid != Guid.Empty)
                        {
                            wholeguidstring = ____x_x_xx_x__xx_x_x._xxxx_x______xx_x_x__xx(wholeguid);
                            // The source id is remapped through a static helper that takes the
                            // source's brain id, and the result is formatted again. The whole id
                            // is only formatted.
                            srcguid = ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(((_x__xxx__xxxx__x__xxxxxx)source).BrainId, srcguidstring);
                            srcguidstring = ____x_x_xx_x__xx_x_x._xxxx_x______xx_x_x__xx(srcguid);

                            string stem = _xxx_x_xx_xxxx_x_xxxxxx.__xxx_xxx__x_x___x__x_x(filename);
                            string outputString;

                            // When the whole id equals the source's brain id, the reference is
                            // treated as internal and the output leaves out the whole id.
                            // Otherwise both ids are written into the output.
                            if (wholeguid == ((_x__xxx__xxxx__x__xxxxxx)source).BrainId)
                            {
                                // 如果是一个级联内部节点的子节点

                                outputString = Decode("", "0ké\u009EÛ¶\u0014&ô¨ð") + srcguidstring + Decode("\u0003", "\u001DW\u000C«5\u009C") + stem + Decode("", "") + filename + Decode("xd3g", "");
                            }
                            else
                            {
                                // 如果是跨级联的节点的子节点

                                outputString = Decode("", "F¸\u0015*£") + wholeguidstring + Decode("b", "") + srcguidstring + Decode("E", "(¨GRXi'T\u00AD") + stem + Decode("º¿ÅÁÕÈ±ôò£¶\u008A\u0099\u0094\u0092v$|~pN\u000E\r", "t¾Ë\u0099¢k°") + filename + Decode("ÙÃ\u0092Ä", "?\u0097/ß1m\u0089");
                            }

                            // Replace changes every copy of the matched text. If the same match
                            // appears again later in the loop, it no longer finds anything to
                            // replace.
                            content = content.Replace(wholeString, outputString);
                        }
                    }
                }
            }

            if (fileMap != null)
            {
                // This pass runs only when the caller passes a map. The map is filled as a side
                // effect, in addition to the rewritten text returned.
                var regex3 = new Regex(Decode("jjgbqz|YH6[KdX&\t\u000B\u0003\u001D\u0018\u0017PDKA^HOY729^CO!/#}\u007F]-(#>r&,|v_\u007Fsqu^!&%znjm(=Cc\u001F\u0017\u001E6=5--'qv&=6V1n_3fZ'so\u007FgQ-1*7s\u00187=<>+,FR_G/w\u0015\u001Cg\u0019\u001B&9g5o", "\u0003\u0082úSÐvífÖk"));

                foreach (Match item in regex3.Matches(content))
                {
                    if (item.Success)
                    {
                        string filerelativepath = item.Value;
                        string? filename = null;

                        if (item.Groups.Count >= 2)
                        {
                            filename = item.Groups[1].Value;
                        }

                        if (filename != null)
                        {
                            // The new file name is a GUID derived from the source id and the
                            // captured name, plus the original extension. For example, "pic.png"
                            // becomes "<guid>.png", and a name without an extension gets no
                            // suffix.
                            var guid = ____x_x_xx_x__xx_x_x._xxx___xx__xx_____x_xx_x(source.SourceId, filename);

                            var extensionname = Path.GetExtension(filename);
                            var fullname = guid.ToString() + extensionname;

                            // Using the indexer means a file name that appears more than once
                            // keeps one entry, and that entry is overwritten with the same value.
                            fileMap[filename] = fullname;

                            // The link is built from a static base value of the source type, a
                            // Decode-produced separator and the mapped file name.
                            string imgurl = _xxx_x_x_xx___xxx____.__x_x___xx_x__x__x___x_ + Decode("\u0004", "êÍ·º¶òÓ=\u0002°") + fullname;
                            string outputString = Decode("0zwF\u0008\\D^yi", "") + imgurl + Decode("ÑÕ<", "\u009B\u000Fí[n:");

                            content = content.Replace(filerelativepath, outputString);
                        }
                    }
                }
            }

            return content;
        }
    }
}
