/*
 * Holds an integer, a GUID, a value of a type from the aliased namespace, an optional timestamp
 * and a string. Every member is an auto-property with no validation, and the nullable DateTime
 * lets the timestamp be absent.
 */
using System;
using System.Xml.Serialization;
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x._x_x_x___xxx__x__xx__x
{
    public class __xx___xx___xxxx_xxx__x_
    {
        public int __x_x_x__xxxxxx_xx_xx_xx { get; set; }

        public System.Guid _____xxxx_xx_xx____ { get; set; }
        public ___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x _x_x___xxx_x___xx____ { get; set; }

        public System.Nullable<System.DateTime> __xxx_xxx_x_xxx_x_xx____ { get; set; }

        public string __x_xxx__xx_xxx_xx_x___x { get; set; }
    }
}
