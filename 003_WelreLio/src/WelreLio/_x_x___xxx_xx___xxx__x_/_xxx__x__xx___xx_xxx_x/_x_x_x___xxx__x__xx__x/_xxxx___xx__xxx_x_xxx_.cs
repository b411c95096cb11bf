/*
 * Holds a public Guid field, an integer, a thought value, an optional timestamp and a flag. The
 * Guid is a field, not a property, which matters to reflection that lists only properties. There
 * is no logic.
 */
using System;
using System.Xml.Serialization;
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x._x_x_x___xxx__x__xx__x
{
    public class _xxxx___xx__xxx_x_xxx_
    {
        public System.Guid _x__x_x__x_____x___x_x__;

        public int ____xxxx_xx_x_xx_xxx__x { get; set; }

        public ___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ _x_x_x___xx__________x__ { get; set; }

        public System.Nullable<System.DateTime> __x_xx__xxx_______x__xx { get; set; }

        public bool _xx__xx__x_____xx__xxx__ { get; set; }
    }
}
