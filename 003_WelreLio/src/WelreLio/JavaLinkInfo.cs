/*
 * Data holder that ties a link object to an integer index, a Guid, an optional date and a
 * free-text label.
 */
using System;

namespace WelreLio
{namespace _x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xxxx_x__xx_x_x_x__x
{
public class JavaLinkInfo {
        public int Index { get; set; }
        public Guid LinkGuid { get; set; }
        public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x Link { get; set; }
        public DateTime? Date { get; set; }
        public string Label { get; set; }
    }
}
}
