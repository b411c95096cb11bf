/*
 * Holds a public Guid field plus integers, one aliased-namespace value and an optional timestamp.
 * The Guid is a field rather than a property, so reflection code that reads only properties, such
 * as Type.GetProperties, does not see it. There is no behavior or validation.
 */
using System;
using System.Xml.Serialization;
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x._x_x_x___xxx__x__xx__x
{
    public class _xxx___x________xx__x__
    {
        public System.Guid _x___xx_x_xxx__x__x__x_;

        public int _xx_x_xxx__x__x___x_x_ { get; set; }

        public int __x__xxxxx__xx__xx____ { get; set; }

        public int _xx__x_xxxxxx_______x_ { get; set; }
        public ___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x ____x_xx_xx___x_x_xxxx_x { get; set; }

        public System.Nullable<System.DateTime> __x___xxxxxx__xx___xx_x_ { get; set; }

        public int __x_xx_xxx_x_xxxxx_x____ { get; set; }

        public int __xx____x_xxxx___xxxx___ { get; set; }

        public int ____xx_x_xx__xx___xxxx_ { get; set; }
    }
}
