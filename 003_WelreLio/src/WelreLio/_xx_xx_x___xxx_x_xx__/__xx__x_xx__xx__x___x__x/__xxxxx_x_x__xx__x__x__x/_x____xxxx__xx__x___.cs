/*
 * Data holder with no logic: an integer, a GUID, a value of a type from another namespace, a
 * nullable date and a string, all settable.
 */
using System;

namespace WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x
{
    public class _x____xxxx__xx__x___
    {
        public int ___x_xxx_xx_xxxxxxxx_ { get; set; }
        public System.Guid ____xx______x__xxxx___xx { get; set; }
        public WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____ _xxxxx_x__x_x_xxx__xx__x { get; set; }
        public DateTime? _xxx__xx__xxxxxxx____xx { get; set; }
        public string ___xx_x__x_x___xx_xx_x_x { get; set; }
    }
}
