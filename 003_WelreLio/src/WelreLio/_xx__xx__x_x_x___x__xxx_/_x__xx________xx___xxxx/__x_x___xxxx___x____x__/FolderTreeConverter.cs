/*
 * This converter walks a directory tree and turns each folder into a thought, with parent-to-child
 * links between them. Each visible file is registered against its folder's thought. When a static
 * flag is on, files with a certain extension are instead resolved to link targets and handled
 * after the walk. CheckDirectory runs the same kind of walk but only looks for container folders.
 * A link set kept on the instance is shared by both link stages, so no parent/child pair is added
 * twice, even across repeated BuildAndCompress calls on one instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    /// <summary>
    /// 解析文档文件夹进行交换
    /// </summary>
    public class FolderTreeConverter : FolderConverterBase
    {
        /// <summary>
        /// 已经添加过的连接
        /// （链接节点ID和计划节点ID）
        /// </summary>
        private HashSet<LinkKey> _addedLinks = new HashSet<LinkKey>();

        public override string RuleFilePath
        {
            // The path is produced by Decode; it is not a plain literal.
            get { return Decode("?ïëêðîÐ", "|×^ÆYÙ\u009Dö8E»9"); }
        }

        public override bool ClassifyByDirectory
        {
            // This converter always reports per-directory classification.
            get { return true; }
        }

        /// <summary>
        /// This is the same XOR scheme as the base class's private Decode, repeated here because
        /// that one is private.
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
        /// No folder names are excluded; a new empty array is returned on each call.
        /// </summary>
        public override string[] ExcludedFolderNames { get { return new string[] { }; } }

        public override _____xx_xx_xxxx__xx___xx CheckDirectory(string directoryPath, string name, Guid brainId)
        {
            // The walk starts at directoryPath and expands each directory through
            // EnumerateDirectories; the first container found ends the search.
            foreach (var item in new ___x___xxxx_x_xx_xx__xx_<DirectoryInfo>(directory => directory.EnumerateDirectories())._xxx_x__x__x_x_x____x(new DirectoryInfo(directoryPath)))
            {
                // 检查这个是不是官方标准文档容器的名称

                bool isContainer = false;

                // A folder counts as a container if its name ends with one fixed suffix or equals
                // one of two fixed names, compared without regard to case.
                isContainer |= 
                    item.Name.EndsWith(Decode("M{RFG[", "d{?òcÉEÑÚ:"), StringComparison.OrdinalIgnoreCase) ||
                    item.Name.Equals(Decode("\u009Evj{w\u007FCL", "\u008C¤Þìí[¨þ\u0085"), StringComparison.OrdinalIgnoreCase) ||
                    item.Name.Equals(Decode("~QKXV`%)69", "ãxb]g¶Ñ\u008C@´"), StringComparison.OrdinalIgnoreCase);

                // WelreLio规定文档容器（文档）文件夹名称必须是GUID字符串

                if (Guid.TryParseExact(item.Name, Decode("\t", "םad"), out Guid folderGuid))
                {
                    // 检查父级文件夹是不是如我方要求布局层系

                    var parentName = item.Parent.Name;

                    // A folder whose name is a GUID in the exact required format also counts as a
                    // container, but only if its parent's name starts with a given prefix followed
                    // by an integer.
                    if (
                        parentName.StartsWith(Decode("\u0097", "Ì\u0098Ù\u0096CeÉ4\u008BÆÊË1"), StringComparison.OrdinalIgnoreCase) &&
                        int.TryParse(parentName.Substring(1), out int number))
                    {
                        isContainer = true;
                    }
                }

                if (isContainer)
                {
                    // As soon as one container is found, a fixed result from a static factory is
                    // returned.
                    return _____xx_xx_xxxx__xx___xx.___xxxxxx__xx_x_x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decode("¤\u0099\u008Blxe6\\GCZT6\0='1\u0017\u00181\u0008àáá×îâÄÞÝ¥µ", "è¨X\u0004I&±D¡ÇËí"), 0, false));
                }
            }

            // When no container exists, the result gets a new random GUID, the folder's own name
            // and the given brain id.
            return _____xx_xx_xxxx__xx___xx._xxx_x____xxxx_xxxx_x_x_(Guid.NewGuid(), new DirectoryInfo(directoryPath).Name, brainId);
        }

        /// <summary>
        /// 检查是否已经添加过相同的连接
        /// </summary>
        /// <param name="linkNodeId">链接节点ID</param>
        /// <param name="planNodeId">计划节点ID</param>
        private bool IsLinkAdded(Guid linkNodeId, Guid planNodeId)
        {
            // This is a check-and-record step. The first call for a given (from, to) pair returns
            // false and stores the pair; every later call for that pair returns true. The set
            // belongs to the instance and is never cleared here.
            var key = new LinkKey(linkNodeId, planNodeId);

            if (_addedLinks.Contains(key))
            {
                return true;
            }

            _addedLinks.Add(key);

            return false;
        }

        /// <summary>
        /// 构建并压缩规则信息
        /// </summary>
        public override BuildResult BuildAndCompress(__x__xx__xxxx_x____x___x context)
        {
            // thoughtIds maps each folder's full path to its thought id; pendingLinks holds pairs
            // of link-target path and the id of the thought that holds the link, to be handled
            // after the walk.
            Dictionary<string, Guid> thoughtIds = new Dictionary<string, Guid>();
            List<Tuple<string, Guid>> pendingLinks = new List<Tuple<string, Guid>>();

            Guid rootId = Guid.Empty;

            // The trailing separator is trimmed so that the root's stored FullName matches the
            // Parent.FullName of its children; otherwise the top-level folders would not find
            // their parent.
            foreach (var item in new ___x___xxxx_x_xx_xx__xx_<DirectoryInfo>(directory => directory.EnumerateDirectories())._xxx_x__x__x_x_x____x(new DirectoryInfo(Path.TrimEndingDirectorySeparator(context._xx_x____x_x_xxx_xxx__x))))
            {
                string folderName = item.Name;
                var thought = CreateThought(folderName, context._x__xxxxxx_xxxxx_xx_x);

                // The root id is the id of the first folder the walk yields. If the walk yields
                // nothing, the result carries Guid.Empty.
                if (rootId == Guid.Empty)
                {
                    rootId = ((___x_xx_x__xxx__x__x___)thought).Id;
                }

                thoughtIds[item.FullName] = ((___x_xx_x__xxx__x__x___)thought).Id;

                context._x_x__x_x__x_xxxxxxxxxx<_xx_xx_x__x_x_xx_xx_xxx_>(thought);

                Guid parentId;

                // A child link is added only if the parent's folder was recorded earlier in the
                // walk and this pair has not been linked before.
                if (
                    item.Parent != null &&
                    thoughtIds.TryGetValue(item.Parent.FullName, out parentId) && 
                    IsLinkAdded(parentId, ((___x_xx_x__xxx__x__x___)thought).Id) == false)
                {
                    context._x__xxxxxxxx__xx_x___xx(
                        parentId, ((___x_xx_x__xxx__x__x___)thought).Id, _____x_____xx_x__x_xxxx.Child, _xx_xxxxx__xxx_xx_x_xx_x.Normal, null,
                        default, default, ___xx_x__x_x_____x_____x.Default);
                }

                // Hidden files are skipped.
                foreach (var file in item.EnumerateFiles().Where(candidate => candidate.Attributes.HasFlag(FileAttributes.Hidden) == false))
                {
                    // While the static flag is on, files with the matched extension are not
                    // registered as files; their resolved targets are queued instead.
                    if (
                        WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x._x___xxx_xx_x____x_ &&
                        Path.GetExtension(file.FullName).ToLower() == Decode("", "Û\u0006AÀÕ\u0094ÆÞâEºP>")
                        )
                    {
                        // An empty result from the resolver means nothing is queued, and the file
                        // is still skipped because of the continue below.
                        var linkTarget = LinkTargetResolver(file.FullName);

                        if (string.IsNullOrEmpty(linkTarget) == false)
                        {
                            pendingLinks.Add(new Tuple<string, Guid>(
                                linkTarget, ((___x_xx_x__xxx__x__x___)thought).Id
                                ));
                        }
                        continue;
                    }

                    // Every remaining visible file is registered with its path, name, length and
                    // the id of its folder's thought.
                    context._x_x_xx_x_x_x____x_x(file.FullName, file.Name, file.Length, ((___x_xx_x__xxx__x__x___)thought).Id, false);
                }
            }

            // Queued links are handled only after all folders exist, so a target folder that is
            // visited later in the walk can still be found.
            if (WelreLio._xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x._x___xxx_xx_x____x_)
            {
                // A target that was walked becomes a deduplicated child link from the holder to
                // the target. Any other target goes to a separate context call, using the target's
                // directory name and path.
                foreach (var item in pendingLinks)
                {
                    // 进行附加

                    if (thoughtIds.ContainsKey(item.Item1))
                    {
                        if (IsLinkAdded(item.Item2, thoughtIds[item.Item1]) == false)
                        {
                            context._x__xxxxxxxx__xx_x___xx(
                                item.Item2, thoughtIds[item.Item1], _____x_____xx_x__x_xxxx.Child, _xx_xxxxx__xxx_xx_x_xx_x.Normal, null,
                                default, default, ___xx_x__x_x_____x_____x.Default);
                        }
                    }

                    // 创建链接的节点

                    else
                    {
                        context.__xx___x_____x__xxxx____(new DirectoryInfo(item.Item1).Name, item.Item1, item.Item2, false);
                    }
                }
            }

            // The count is always 0 here; only the root id is reported.
            return BuildResult.Succeeded(rootId, 0);
        }

        /// <summary>
        /// This static, replaceable delegate is shared by all instances. By default it returns an
        /// empty string, so no links are queued until a caller assigns a resolver.
        /// </summary>
        public static Func<string, string> LinkTargetResolver = path => { return ""; };

        /// <summary>
        /// The key identifies an ordered pair of ids: (A, B) and (B, A) are different keys.
        /// </summary>
        public struct LinkKey
        {
            public Guid FromId { get; }

            public Guid ToId { get; }

            public LinkKey(Guid fromId, Guid toId)
            {
                FromId = fromId;
                ToId = toId;
            }

            public override bool Equals(object obj)
            {
                if (obj is LinkKey other)
                {
                    return FromId == other.FromId && ToId == other.ToId;
                }

                return false;
            }

            public override int GetHashCode()
            {
                // The hash is built from the same two ids that Equals compares, so equal keys
                // always hash the same in the HashSet.
                return HashCode.Combine(FromId, ToId);
            }
        }
    }
}
