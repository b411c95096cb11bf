/*
 * Data holder with a public GUID field, an integer, a value of a type from another namespace, a
 * nullable date and a boolean, with no logic.
 */
using System;

namespace WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x
{
    public class _x_xx_x___xxxxxx_x____x
    {
        public System.Guid ___xxx__x__x_____xx__x_;
        public int _xx__xxx___x__x_xx { get; set; }
        public WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x ___xxx_x___x_xx_xx____xx { get; set; }
        public DateTime? _xx_x_xxx_xx_x_x_x_x_xxx { get; set; }
        public bool _xxxx_x_______xxx__xx__ { get; set; }
    }
}
