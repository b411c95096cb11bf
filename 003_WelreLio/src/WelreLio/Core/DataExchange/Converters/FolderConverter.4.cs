/*
 * Converts a folder tree into topics: each directory becomes a topic named after it and is linked
 * under its parent's topic, and its visible files become attachments. CheckSource first walks the
 * same tree and refuses the source as soon as any directory matches the brain-folder tests.
 * Convert records each directory's full path with its topic id, so children and queued image
 * references can find their topic. The instance-level links set keeps any parent–child pair from
 * being linked twice. Through the replaceable ImagePathResolver, image files can be turned into
 * links to a folder topic instead of attachments.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using WelreLio.Core.Model;
using WelreLio.Sys;
using System.Linq;
namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// 处理文件夹的数据转换器
    /// </summary>
    public class FolderConverter : DataConverter
    {
        public override string FormatName { get { return DecodeString("", ""); } }

        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
            }
            return new string(chars);
        }

        public override bool IsExposedFormat { get { return true; } }

        public override string[] DirectImportBrainTypes { get { return new string[0]; } }

        public override SourceCheckResult CheckSource(string sourceFileOrDir, string targetDir, Guid parentId)
        {


            //需要排除.file .of一类的文件
            foreach (DirectoryInfo directory in new TreeWalker<DirectoryInfo>(delegate (DirectoryInfo current)
            {
                return current.EnumerateDirectories();
            }).Traverse(new DirectoryInfo(sourceFileOrDir)))
            {
                bool isBrainFolder = false;

                isBrainFolder |= directory.Name.EndsWith(DecodeString("RviC@^", "rÍàëÒí\u001Br"), System.StringComparison.OrdinalIgnoreCase) ||
                                   directory.Name.Equals(DecodeString("", "\u0091r5*"), System.StringComparison.OrdinalIgnoreCase) ||
                                   directory.Name.Equals(DecodeString("ëâö÷ËóÐÞ£ª", ""), System.StringComparison.OrdinalIgnoreCase);

                Guid folderId;
                // A directory named as a GUID in the given format counts only when its parent's
                // name starts with the given prefix and the text after the first character parses
                // as an integer.
                if (Guid.TryParseExact(directory.Name, DecodeString("L", "X\"µ×ïeÄð{"), out folderId))
                {
                    string parentName = directory.Parent.Name;
                    int number = 0;
                    if (parentName.StartsWith(DecodeString("T", "¯û-=\u00A0û\u0001yå|\u001BËÎ"), System.StringComparison.OrdinalIgnoreCase) && int.TryParse(parentName.Substring(1), out number))
                    {
                        isBrainFolder = true;
                    }
                }

                if (isBrainFolder)
                {
                    return SourceCheckResult.Unsupported(ResourceText.Get(DecodeString("", "S7ÀÙÒ"), 0, false));
                }
            }

            // No directory matched, so the source is convertible under a new brain id, titled with
            // the source folder's name and placed under parentId.
            return SourceCheckResult.Convertible(Guid.NewGuid(), new DirectoryInfo(sourceFileOrDir).Name, parentId);

        }

        /// <summary>
        /// Value key for a parent-to-child pair; two are equal only when both ids match, letting
        /// the HashSet detect repeats.
        /// </summary>
        public struct TopicLink
        {
            public Guid ParentId { get; }
            public Guid ChildId { get; }

            public TopicLink(Guid parentId, Guid childId)
            {
                this.ParentId = parentId;
                this.ChildId = childId;
            }

            public override bool Equals(object obj)
            {
                if (obj is FolderConverter.TopicLink)
                {
                    FolderConverter.TopicLink other = (FolderConverter.TopicLink)obj;
                    return this.ParentId == other.ParentId && this.ChildId == other.ChildId;
                }
                return false;
            }

            public override int GetHashCode()
            {
                return HashCode.Combine(this.ParentId, this.ChildId);
            }
        }

        /// <summary>
        /// Held on the instance and never cleared here, so pairs recorded in one Convert call still
        /// count as linked in a later call on the same converter.
        /// </summary>
        HashSet<TopicLink> links = new HashSet<TopicLink>();

        /// <summary>
        /// Test-and-record: true if the pair was seen before; otherwise it is stored and false is
        /// returned, so callers link only on false.
        /// </summary>
        private bool IsLinked(Guid parentId, Guid childId)
        {
            TopicLink rel = new TopicLink(parentId, childId);
            if (links.Contains(rel))
            {
                return true;
            }
            else
            {
                links.Add(rel);
                return false;
            }
        }

        /// <summary>
        /// 转换文件夹到Brain格式
        /// </summary>
        /// <param name="source">源数据</param>
        /// <returns>数据转换的返回结果</returns>
        public override ConversionResult Convert(ConversionSource source)
        {
            // dicPath maps a directory's full path to its topic id. imageNamePids queues (folder
            // path, topic id) pairs, which are linked after every directory has a topic.
            Dictionary<string, Guid> dicPath = new Dictionary<string, Guid>();
            List<Tuple<string, Guid>> imageNamePids = new List<Tuple<string, Guid>>();
            Guid rootID = Guid.Empty;
            // Trimming the trailing separator keeps the root's full path in the same form as the
            // Parent.FullName its children report, so their lookups succeed.
            foreach (DirectoryInfo expTopic in new TreeWalker<DirectoryInfo>(delegate (DirectoryInfo current)
            {
                return current.EnumerateDirectories();
            }).Traverse(new DirectoryInfo(Path.TrimEndingDirectorySeparator(source.SourcePath))))  //遍历所有文件夹，因为文件夹名即标题
            {
                string caption = expTopic.Name;

                Topic topic = CreateTopic(caption, source.BrainId);

                if (rootID == Guid.Empty)
                {
                    rootID = topic.Id;
                }

                dicPath[expTopic.FullName] = topic.Id;
                source.AddObject(topic);

                // A link is added only when the parent already has a topic in dicPath; the walk's
                // start directory has no parent entry and gets none.
                if (expTopic.Parent != null && dicPath.TryGetValue(expTopic.Parent.FullName, out Guid pid))
                {
                    if (!IsLinked(pid, topic.Id))
                    {
                        source.AddLink(pid, topic.Id, TopicType.SubPart, LinkDirection.Normal, null, null, null, LinkOrigin.Default);
                    }
                }

                // Hidden files are skipped. With image import on, a file with the image extension
                // is never attached. It is queued only when ImagePathResolver returns a non-empty
                // path.
                foreach (FileInfo file in expTopic.EnumerateFiles().Where(candidate => !candidate.Attributes.HasFlag(FileAttributes.Hidden)))
                {
                    //图片
                    if (ConverterSettings.ImportImagesAsTopics && Path.GetExtension(file.FullName).ToLower() == DecodeString("3HEY", ""))
                    {
                        string imageFolder = ImagePathResolver(file.FullName);
                        if (!string.IsNullOrEmpty(imageFolder))
                        {
                            imageNamePids.Add(new Tuple<string, Guid>(imageFolder, topic.Id));
                        }
                    }
                    else
                    {
                        source.AddAttachment(file.FullName, file.Name, file.Length, topic.Id, false);
                    }
                }
            }

            //把图片以图像的方式添加进去
            if (ConverterSettings.ImportImagesAsTopics)
            {
                foreach (Tuple<string, Guid> imageNamePid in imageNamePids)
                {
                    //文件夹必须存在
                    if (dicPath.ContainsKey(imageNamePid.Item1))
                    {
                        if (!IsLinked(imageNamePid.Item2, dicPath[imageNamePid.Item1]))
                        {
                            source.AddLink(imageNamePid.Item2, dicPath[imageNamePid.Item1], TopicType.SubPart, LinkDirection.Normal, null, null, null, LinkOrigin.Default);
                        }
                    }
                    else  //主题可能没有创建，增加一个空的
                    {
                        source.AddPlaceholderTopic(new DirectoryInfo(imageNamePid.Item1).Name, imageNamePid.Item1, imageNamePid.Item2, false);
                    }
                }
            }

            // The first yielded directory's topic id is returned with 0 as the root topic id; if
            // nothing was yielded it is Guid.Empty.
            return ConversionResult.Succeed(rootID, 0);
        }

        /// <summary>
        /// Replaceable hook from an image path to a folder path. The default returns an empty
        /// string, so no image is queued until it is replaced.
        /// </summary>
        public static Func<string, string> ImagePathResolver = new Func<string, string>((string path) =>
        {
            return "";
        });
    }
}
