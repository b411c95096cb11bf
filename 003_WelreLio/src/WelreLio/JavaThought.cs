/*
 * Data holder that pairs a thought object with an index, an optional date and a marked flag.
 * ThoughtGuid is a public field, while the other members are auto-properties.
 */
using System;

namespace WelreLio
{namespace _x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xxxx_x__xx_x_x_x__x
{
public class JavaThought {
        public int Index { get; set; }
        public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ Thought { get; set; }
        public System.Guid ThoughtGuid;
        public DateTime? Date { get; set; }
        public bool IsMarked { get; set; }
        
    }
}
}
