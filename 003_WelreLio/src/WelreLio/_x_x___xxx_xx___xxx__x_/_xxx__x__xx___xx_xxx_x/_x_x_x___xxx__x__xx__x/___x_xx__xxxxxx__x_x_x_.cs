/*
 * Holds two integers, one value of a type nested in the aliased namespace, and two GUIDs. It is a
 * plain property bag with no logic, so whatever fills it decides what each value means.
 */
using System;
using System.Xml.Serialization;
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x._x_x_x___xxx__x__xx__x
{
    public class ___x_xx__xxxxxx__x_x_x_
    {
        public int _____xxx_x_x_xx_xxx_x_ { get; set; }

        public int __x___xxxxxx____x_xxx_x_ { get; set; }
        public ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ _x__x__xxx_x_xx___xxxxx_ { get; set; }

        public System.Guid _x_x_xx___xx___x_x_xx__x { get; set; }

        public System.Guid __xx_x__x____x_x__xxx__ { get; set; }
    }
}
