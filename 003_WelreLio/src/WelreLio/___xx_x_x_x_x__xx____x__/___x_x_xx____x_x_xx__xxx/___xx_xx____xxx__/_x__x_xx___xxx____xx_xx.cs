/*
 * Turns a tab-indented text outline into nodes, links and notes on the object passed to the parse
 * method. Each line's leading tab count gives its depth, and its first character gives its role.
 * Plain lines become nodes linked under the node on top of a parent stack. '#' lines link to a
 * node by name. '+' lines set a flag on the current node. '-' lines gather note text, which is
 * written out when a line of another kind or the end of input is reached. Two dictionaries map
 * line text to node ids so that repeated names reuse one node.
 */
using WelreLio;
using WelreLio._____xx_x_________x_x___;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio._x______xx_____x_x__;
using WelreLio._x______xx_____x_x_.__xx__x__xx_x___x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx;
using WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx.___xx_xx____xxx__;
using WelreLio.___xx_x_x_x_x__xx____x__.___xx_x_x____xx__xx_;
using WelreLio._xx___________xx_xx;
using IxleRio.Core.___xx_x_____x__xxx_x;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx.___xx_xx____xxx__
{
   public class _x__x_xx___xxx____xx_xx : ___xxx_x_xxx_x__x_x___
   {
      public override string ___xx__xxxxx__xxx_____xx { get { return Decode("", ""); } }
      public override bool _x_x___x______xx__xx_x_ { get { return true; } }
      public override string[] ___x___xx_xx__xxxxx_x__ { get { return new string[] { Decode("", "") }; } }

      /// <summary>
      /// Optional; while it is null, CreateNode keeps the id of each newly created node instead of
      /// reusing an existing one.
      /// </summary>
      private WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx nodeLookup;


      public _x__x_xx___xxx____xx_xx() { }

      public _x__x_xx___xxx____xx_xx(WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx _x___xxx__xxxx_xxx______)
      {
         nodeLookup = _x___xxx__xxxx_xxx______;
      }


      /// <summary>
      /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
      /// four characters, so the key needs at least four characters. With a seed of 100, index 2
      /// uses (100 + 14) % 255 = 114. Applying it twice with the same key restores the input.
      /// </summary>
      private static string Decode ( string text, string key )
      {
         char seed = ( char ) ( key [ 0 ] + key [ 1 ] + key [ 2 ] + key [ 3 ] );
         char [ ] chars = text.ToCharArray ( );

         for ( int i = 0 ; i < chars.Length ; i++ )
            chars [ i ] = ( char ) ( chars [ i ] ^ ( seed + i * 7 ) % 255 );

         return new string ( chars );
      }


      /// <summary>
      /// The returned value pairs a fresh Guid and the file name without its extension with the
      /// caller's Guid.
      /// </summary>
      public override _xxx__x__x___xxx__xx___ __xx_xx__x_x__xxxx__xxx ( string _x___xx_xxx__xxxx_xxxx, string ____x_xxx_xxxxx__xxx__x, Guid _x__xx_x_x_xxx_xxx_xx___ )
      {
         return _xxx__x__x___xxx__xx___._____xx__x_xx_x_x_x__xx_ ( Guid.NewGuid ( ), Path.GetFileNameWithoutExtension ( _x___xx_xxx__xxxx_xxxx ), _x__xx_x_x_xxx_xxx_xx___ );
      }


      public override _xxxxx__xxxx_x__x_xx_x__ _x___xxx__xx_x___xxx_x_ ( _xxx_xxxx_x_xx_x_xx_x_ _xxxx_xx___x_x_______xxx )
      {
         using ( StreamReader reader = new StreamReader ( _xxxx_xx___x_x_______xxx._xxx_x_xx__xx_xx__xx_x_x ) )
         {
            string line = null;

            // Holds the ids of the current line's ancestors, and its top is the parent for the
            // next line.
            Stack<Guid> parents = new Stack<Guid> ( );
            Dictionary<string, Guid> linkCache = new Dictionary<string, Guid> ( );//Cache to avoid creating multiple nodes for the same Link or Text
            Dictionary<string, Guid> textCache = new Dictionary<string, Guid> ( );//text保存在cache中

            int lineNumber = 0;//读到的第几行
            // Starting at -1 means the first non-blank line must have no leading tabs.
            int prevDepth = -1;
            Guid currentId = Guid.Empty;
            StringBuilder noteText = null;

            while ( ( line = reader.ReadLine ( ) ) != null )
            {
               lineNumber++;

               // Only leading tabs count, so leading spaces leave depth at 0.
               int depth = 0;//每行前面的tab数，即深度

               for ( int i = 0 ; i < line.Length ; i++ )
               {
                  if ( line [ i ] != '\t' )
                     break;

                  depth++;
               }

               string text = line.Trim ( );//去掉tab后的字符串

               // Blank lines are skipped before prevDepth is updated, so they do not affect the
               // depth check.
               if ( text.Length == 0 )
                  continue;
               // Depth may grow by at most one level per line; for example, prevDepth 1 followed
               // by depth 3 throws.
               if ( depth > prevDepth + 1 )
                  throw ( new Exception ( Decode("", "ÒøS=\u009E#ÚÀ") + lineNumber ) );

               char prefix = text [ 0 ];
               string content = text.Substring ( 1 ).Trim ( );

               // A '+' or node line ends the current note, so the note goes to the node that was
               // current before this line.
               if ( prefix != '-' && noteText != null )
               {
                  _xxxx_xx___x_x_______xxx._xxx_x__xx_xxx__x___xx ( noteText.ToString ( ), currentId );
                  noteText = null;
               }

               switch ( prefix )
               {
                  case '+':
                     goto case '-';

                  case '#':

                     // Pops prevDepth - depth + 1 entries: for a child one level deeper it pops 0,
                     // for a sibling it pops 1, and going from depth 2 to depth 1 pops 2.
                     for ( int i = 0 ; i < prevDepth - depth + 1 ; i++ )
                        parents.Pop ( );

                     Guid targetId;

                     // Looks up the text after '#' in the ids from node lines first, then in ids
                     // from earlier '#' lines, and only creates a node when neither has it.
                     if ( linkCache.ContainsKey ( content ) )
                        targetId = linkCache [ content ];
                     else if ( textCache.ContainsKey ( content ) )
                        targetId = textCache [ content ];
                     else
                     {
                        ____xx__xx_x___x_xxxx_x_ node = CreateNode ( content, _xxxx_xx___x_x_______xxx.__x_x__x_xx__x_xx_x_xxx );
                        targetId = ( ( _xx__xx_xxxxx___xxxx_x ) node ).Id;

                        textCache.Add ( content, ( ( _xx__xx_xxxxx___xxxx_x ) node ).Id );

                        _xxxx_xx___x_x_______xxx._x_x___x_x_x_xx__x__x__x ( node );
                     }

                     _xxxx_xx___x_x_______xxx._x_x__xxxx___x_x_x___x_ ( parents.Peek ( ), targetId, __xxxxxx_xx_x__xx__.____x___xxx_xxxx_x__, _xxxx_x__xx__x_x_x___x_x.____x___xxx_xxxx_x__ );

                     // Pushed so that deeper lines nest under the link target.
                     parents.Push ( targetId );

                     break;

                  case '-':
                     // A flag or note needs a current node and must not be shallower than the
                     // previous line.
                     if ( currentId == Guid.Empty || depth < prevDepth )
                        throw ( new Exception ( Decode("ÝññÍ\u008DÛÉâ§¿£»Å\u009C\u009C\u0089k}yxp\u0005E@\u001A($#3:\u0005\u0007^Yéé®ùõÍÏ\u0091\u009B", "ÞÛ³#¿3\u001BÛ") + lineNumber ) );

                     // A flag or note one level deeper than its node is treated as being at the
                     // node's depth, so a following node line one level deeper becomes that node's
                     // child rather than a grandchild.
                     if ( prevDepth + 1 == depth )
                        depth--;

                     if ( prefix == '+' )
                     {
                        _xxxx_xx___x_x_______xxx.__x__xx_x_x_____x_x_x__x ( content, content, currentId, true );//设置布尔属性
                     }
                     else
                     {
                        bool isNew = false;
                        // The first note line is appended as is; each later line is preceded by
                        // the separator from Decode.
                        if ( noteText == null )
                        {
                           noteText = new StringBuilder ( );
                           isNew = true;
                        }

                        if ( isNew )
                           noteText.Append ( content );
                        else
                           noteText.Append ( Decode("1", "DòX«Øô\u0089\u0005©æ\u008FDP") + content );
                     }
                     break;

                  default:
                     for ( int i = 0 ; i < prevDepth - depth + 1 ; i++ )
                        parents.Pop ( );

                     // Only names first seen on '#' lines are reused here; otherwise a new node is
                     // made, and linkCache keeps the first id recorded for each text.
                     if ( !textCache.ContainsKey ( text ) )
                     {
                        ____xx__xx_x___x_xxxx_x_ node = CreateNode ( text, _xxxx_xx___x_x_______xxx.__x_x__x_xx__x_xx_x_xxx );

                        if ( !linkCache.ContainsKey ( text ) )
                           linkCache.Add ( text, ( ( _xx__xx_xxxxx___xxxx_x ) node ).Id );

                        _xxxx_xx___x_x_______xxx._x_x___x_x_x_xx__x__x__x ( node );

                        currentId = ( ( _xx__xx_xxxxx___xxxx_x ) node ).Id;//保存当前的Node，以备后用
                     }
                     else
                     {
                        currentId = textCache [ text ];
                     }

                     // A depth-0 line has no ancestors, so it gets no link.
                     if ( parents.Count > 0 )
                        _xxxx_xx___x_x_______xxx._x_x__xxxx___x_x_x___x_ ( parents.Peek ( ), currentId, __xxxxxx_xx_x__xx__.____x___xxx_xxxx_x__, _xxxx_x__xx__x_x_x___x_x.____x___xxx_xxxx_x__ );

                     parents.Push ( currentId );

                     break;
               }

               prevDepth = depth;
            }

            if ( noteText != null )//处理文件尾的“text|”
            {
               _xxxx_xx___x_x_______xxx._xxx_x__xx_xxx__x___xx ( noteText.ToString ( ), currentId );
            }
         }

         // The result is built from Guid.Empty and 0 whatever was parsed.
         return _xxxxx__xxxx_x__x_xx_x__._xx_x__x_______xx_xx__x ( Guid.Empty, 0 );
      }


      protected ____xx__xx_x___x_xxxx_x_ CreateNode ( string text, Guid parentId )
      {
         // Splits "name|label" into parts; for "A | b" the name is "A" and the label is "b", and
         // any parts after the second are ignored.
         string [ ] parts = text.Split ( new char [ ] { '|' }, StringSplitOptions.RemoveEmptyEntries );

         string name = parts [ 0 ].Trim ( );
         string label = null;
         if ( parts.Length > 1 )
            label = parts [ 1 ].Trim ( );

         ____xx__xx_x___x_xxxx_x_ node = ___xx_x_____x__xxx_x__x ( name, parentId );

         // The cast makes this a reference null check that no overloaded == can change.
         if ( ( object ) nodeLookup != null )
         {
            // When a node with the same name already exists, the new node takes its id, so links
            // point at that node.
            ____xx__xx_x___x_xxxx_x_ existing = nodeLookup.__x_xx_x____x_xxx____xxx ( name );
            if ( ( object ) existing != null )
               ( ( _xx__xx_xxxxx___xxxx_x ) node ).Id = ( ( _xx__xx_xxxxx___xxxx_x ) existing ).Id;
         }

         if ( label != null && label.Length > 0 )
            node.Label = label;

         return node;
      }


      /// <summary>
      /// Returns true only for a non-null string that the check below rejects and that contains at
      /// least one '\n'; for example, "a\nb" splits into 2 parts.
      /// </summary>
      public static bool _xxx____xx_x_x______xxx ( string _x_x_xxx_x_x_x_x_xx__x_ )
      {
         if ( _x_x_xxx_x_x_x_x_xx__x_ == null )
            return false;

         if ( _x_xx___x_xx___x_xxxx___ ( _x_x_xxx_x_x_x_x_xx__x_ ) )
            return false;

         if ( _x_x_xxx_x_x_x_x_xx__x_.Split ( new char [ ] { '\n' } ).Length < 2 )
            return false;

         return true;
      }


      /// <summary>
      /// Returns true when the input starts with one decoded string and also contains a second one.
      /// </summary>
      public static bool _x_xx___x_xx___x_xxxx___ ( string _xx_x__x_xxxxxx_x_xxx )
      {
         if ( _xx_x__x_xxxxxx_x_xxx.StartsWith ( Decode("", "RºF]-Ú") ) && _xx_x__x_xxxxxx_x_xxx.IndexOf ( Decode("ÊÜACPNxxj\u0016\u007F6*;7$\u0006\u001A\u0014\\ÐÓÂÌÚë\u008D\u0096Ó¶½\u00A0íñÊ\u009B\u0084\u008D,}xr|WMZTo+ ;r\0\u001F\u0016VÂõïüòçËÅÙ\u008Eè©\u00A0¿À×", "") ) != -1 )
            return true;

         return false;
      }
   }
}
