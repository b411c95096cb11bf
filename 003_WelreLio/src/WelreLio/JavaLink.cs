/*
 * Data holder for a link between two items, which names each end twice: once by integer index and
 * once by Guid. It also carries a direction value.
 */
using System;

namespace WelreLio
{namespace _x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xxxx_x__xx_x_x_x__x
{
public class JavaLink {
        public int FirstIndex { get; set; }
        public int SecondIndex { get; set; }
        public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x Direction { get; set; }
        public Guid FirstGuid { get; set; }
        public Guid SecondGuid { get; set; }
        
    }
}
}
