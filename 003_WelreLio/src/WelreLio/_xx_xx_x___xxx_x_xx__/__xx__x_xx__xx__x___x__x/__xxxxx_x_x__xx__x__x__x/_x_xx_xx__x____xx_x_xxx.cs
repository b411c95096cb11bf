/*
 * Data holder with two integers, a value of a nested type from another namespace and two GUIDs,
 * all auto-properties with no logic.
 */
using System;

namespace WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x
{
    public class _x_xx_xx__x____xx_x_xxx
    {
        public int _xx_xx___x_xxx___xx_____ { get; set; }
        public int __x___xx_x__x_xxx__xx_x_ { get; set; }
        public WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ ___xx_xxx_____xxxxx__xx_ { get; set; }
        public System.Guid _x__x_xx___xx_x_x_xx_xx_ { get; set; }
        public System.Guid ___x_x_x__xx__x____x_x__ { get; set; }
    }
}
