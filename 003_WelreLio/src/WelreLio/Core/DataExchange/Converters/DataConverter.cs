/*
 * Base for converters that turn an external source into brain topics. Subclasses supply the format
 * name, the exposure flag, the directly importable brain types, the source check and the
 * conversion itself. The base adds shared helpers. UpgradeText cuts imported HTML down to its body
 * and cleans it. It then rewrites matched topic links into short-id form, and, when given a map,
 * rewrites attachment references to derived file names and records them in that map. CreateTopic
 * builds a root-kind topic from a caption, and DecodeString produces the string constants the
 * other members use.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using WelreLio.Core.Model;
using System.Text.RegularExpressions;
using WelreLio.Sys;
using WelreLio.Client;
using System.IO;
namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// 数据转换服务器
    /// </summary>
    public abstract class DataConverter
    {
        /// <summary>
        /// 转换格式的名称
        /// </summary>
        public abstract string FormatName { get; }

        /// <summary>
        /// 当前格式是否可以最为暴露的格式进行暴露
        /// 返回true，访问者将会觉得当前的数据转换器提供的格式是可以正常使用的，而且是联动的格式，
        /// 当前格式比另一种兼容格式完美的格式，这样访问者会将其作为优先格式进行访问
        /// </summary>
        public abstract bool IsExposedFormat { get; }

        /// <summary>
        /// 当chkWhenImport为true的时候生效，在此枚举的BrainType为表示_xx_之前的部分
        /// 假如原文件夹包含这些brainType前缀的话，无需转换，可以直接导入
        /// </summary>
        public abstract string[] DirectImportBrainTypes { get; }

        /// <summary>
        /// 列举不支持的格式的提示信息
        /// </summary>
        public virtual string UnsupportedMessage { get { return DecodeString("/\0\u0004\u0014ðý¾ÕìÄÅÝû\u00ADºª·¹\u009D®\u008A\u0090r||", "\u009A:\u0096úÈð"); } }

        /// <summary>
        /// 将TB文件格式转为Brain格式  
        /// </summary>
        /// <param name="sourceFileOrDir"></param>
        /// <param name="targetDir"></param>
        /// <param name="parentId"></param>
        public abstract SourceCheckResult CheckSource(string sourceFileOrDir, string targetDir, Guid parentId);

        /// <summary>
        /// 转换TB格式到Brain格式
        /// </summary>
        /// <param name="source">源数据</param>
        public abstract ConversionResult Convert(ConversionSource source);

        /// <summary>
        /// 升级文本
        /// </summary>
        /// <param name="text"></param>
        /// <param name="context"></param>
        /// <param name="attachmentMap"></param>
        protected string UpgradeText(string text, WelreLio.Core.Model.ImportContext context, Dictionary<string, string> attachmentMap = null)
        {
            // When the body pattern matches with a capture group, only group 1 is kept; otherwise
            // the whole input goes on to cleaning.
            Regex bodyRegex = new Regex(DecodeString("\u0003$\"0\"\\A++-ÙÿÎ°\u0088\u0094\u0080ÔÒ\u00A0²ì", "é\u0016Ð®\r\u001B!"));
            Match bodyMatch = bodyRegex.Match(text);
            if (bodyMatch != null &&
                bodyMatch.Success &&
                bodyMatch.Groups.Count >= 2)
            {
                text = bodyMatch.Groups[1].Value;
            }
            // Cleaning runs before the link and attachment patterns, so they see text whose tags,
            // styles and whitespace are already reduced.
            text = HtmlCleaner.CleanTags(text);
            text = HtmlCleaner.CleanStyles(text);
            text = HtmlCleaner.CleanWhitespace(text);
            Regex linkRegex = new Regex(DecodeString("³.Þ\u0005", "³.Þ\u0005"));
            // Matches come from the text as it was before this loop. Each Replace swaps every
            // occurrence of a matched string, so a repeated link is rewritten on its first match
            // and later identical matches find nothing left.
            foreach (Match linkMatch in linkRegex.Matches(text))
            {
                if (linkMatch.Success)
                {
                    string fullText = linkMatch.Value;
                    string brainIdText = null, topicIdText = null, title = null;
                    if (linkMatch.Groups.Count >= 3)
                    {
                        brainIdText = linkMatch.Groups[1].Value;
                        topicIdText = linkMatch.Groups[2].Value;
                        title = linkMatch.Groups[3].Value;
                    }
                    if (brainIdText != null && topicIdText != null && title != null)
                    {
                        Guid brainId,
                            topicId;
                        brainId = new Guid();
                        topicId = new Guid();
                        // TryParse leaves Guid.Empty on failure, so the check below skips any link
                        // whose brain or topic id is not a valid, non-empty GUID.
                        try { Guid.TryParse(brainIdText, out brainId); Guid.TryParse(topicIdText, out topicId); } catch { }
                        if (brainId != Guid.Empty && topicId != Guid.Empty)
                        {
                            brainIdText = IdHelper.ToShortString(brainId);
                            // The new topic id is derived from the brain id and the raw topic
                            // text, not the parsed topic GUID, so the same link text always gives
                            // the same id.
                            topicId = IdHelper.CreateDerivedId(brainId, topicIdText);
                            topicIdText = IdHelper.ToShortString(topicId);
                            string thumbnail = ThumbnailHelper.GetThumbnailPath(title);  //目标缩略图
                            string replacement;
                            // A link into the brain being imported is written with only the topic
                            // id; a link into another brain also carries brainIdText.
                            if (brainId == context.BrainId)
                            {
                                replacement = DecodeString("\u0087£é¸¥»\u0083ÑÑ\u0098phyy$\n\u0003", "") + topicIdText + DecodeString("ø", "w_,Ô\\") + thumbnail + DecodeString("38|JLGH\u007Fk$?1\u0010\u000B\u001B\u000E¬äæøö\u0086\u0095", "ö+\u001AÔH\u0018\\Ùk") + title + DecodeString("úâµå", "[Ïö¤\u009Bm");
                            }
                            else
                            {
                                replacement = DecodeString("0r:IZJP\0f) 8\t\tTZSïåòùó\u0089", ";£´xÁÎÀWc") + brainIdText + DecodeString("K", "ÚªY\u0085|Î\u0003:;¢ %]") + topicIdText + DecodeString("g", "") + thumbnail + DecodeString("", "") + title + DecodeString("aK\nL", "");
                            }
                            text = text.Replace(fullText, replacement);
                        }
                    }
                }
            }
            //attachmentUrl替换
            if (attachmentMap != null)
            {
                Regex attachmentRegex = new Regex(DecodeString("Cïàó»\u008C\u0083\u008FÄÌ¦ññæÀÅÂ\u0082\u0095jytrUjNEX\u0011\u0019\u001EtMY>\u0010\u000EðåÿùóäßÕÒ¬çúèñÍÂÙÅ++>=!\n\u0012", "é\u0016Ð®\r\u001B!"));
                Match attachmentMatch;
                // NextMatch keeps scanning the original input, so replacements made in the body do
                // not change which references are found.
                for (attachmentMatch = attachmentRegex.Match(text); attachmentMatch.Success; attachmentMatch = attachmentMatch.NextMatch())
                {
                    string matchText = attachmentMatch.Value;
                    string relativePath = null;

                    if (attachmentMatch.Groups.Count >= 2)
                    {
                        relativePath = attachmentMatch.Groups[1].Value;
                    }

                    if (relativePath != null)
                    {
                        //写入源ID和相对地址组合的真实物理地址
                        Guid attachmentId = IdHelper.CreateDerivedId(context.SourceId, relativePath);
                        // The id is derived from the source id and the relative path, so one path
                        // always gets one name. A repeated path rewrites the same map value, and
                        // the extension is kept, e.g. a .png path gives the id followed by .png.
                        string extension = Path.GetExtension(relativePath);
                        string fileName = attachmentId.ToString() + extension;
                        attachmentMap[relativePath] = fileName;


                        // The URL joins the shared attachment prefix, a separator and the
                        // generated name; the whole matched reference is replaced by it inside
                        // fixed text.
                        string url = WelreLio.Core.Model.ImportContext.AttachmentUrlPrefix + DecodeString("N", "Ó.(7²Ò\u0090o\u009BÇU¬\u0015") + fileName;
                        string replacement = DecodeString("¦¶²6~ÅÅçë", "¦¶²6~ÅÅçë") + url + DecodeString("±µ\u009F", "\u0096ÝXÆ¬8é\"");
                        text = text.Replace(matchText, replacement);
                    }
                }
            }
            return text;
        }

        /// <summary>
        /// 生成主题对象
        /// </summary>
        /// <param name="caption">标题文本</param>
        /// <param name="brainId"></param>
        /// <returns></returns>
        public Topic CreateTopic(string caption, Guid brainId)
        {
            // The caption must not be null, since its Length is read first. A 1500-character
            // caption keeps characters 0 to 1023.
            if (caption.Length > 1024)
            {
                caption = caption.Substring(0, 1024);
            }

            caption = caption.Replace(DecodeString("à", ""), "");
            // Line feeds (10) and tabs (9) become spaces so the caption stays on one line.
            caption = caption.Replace((char)10, ' ');
            caption = caption.Replace((char)9, ' ');

            Topic rootTopic = Topic.Create(caption);
            rootTopic.BrainId = brainId;
            rootTopic.Kind = TopicKind.Root;
            rootTopic.Label = new TopicLabel.Options(LabelMode.Normal, "", 0, false, false, 0, null);
            return rootTopic;
        }

        /// <summary>
        /// Sums the first four characters of key into a seed, then XORs each character with (seed +
        /// index * 7) % 255. With a seed of 300, indexes 0, 1 and 2 use masks 45, 52 and 59. The
        /// mask stays below 255, so only the low eight bits change. Running the output through
        /// again with the same key returns the input.
        /// </summary>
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
    }
}
