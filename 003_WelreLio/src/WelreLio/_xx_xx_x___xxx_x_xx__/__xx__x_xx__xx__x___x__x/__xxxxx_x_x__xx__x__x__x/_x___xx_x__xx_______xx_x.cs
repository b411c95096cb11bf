/*
 * Data holder without behaviour: a GUID exposed as a public field rather than a property, six
 * integer properties, a value of a type from another namespace and a nullable date.
 */
using System;

namespace WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x
{
    public class _x___xx_x__xx_______xx_x
    {
        public System.Guid ___xxxx____x_xx____x__x_;
        public int ___xxx_x_xxxxx_x_xx_x__x { get; set; }
        public int ___xxxxxx_xxxx___x_xx__x { get; set; }
        public int __xxx__xxx_x__xxxx___x_ { get; set; }
        public WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x _x___xx__x_xx_xxxx_xxx_x { get; set; }
        public DateTime? __x__xxxx__xxxx_x_____ { get; set; }
        public int _x_x___xxx_x_xxx_x_xx_xx { get; set; }
        public int ______x__xx__xx_xxxxx__ { get; set; }
        public int ___x__xxx_xxxxx_x__x { get; set; }
    }
}
