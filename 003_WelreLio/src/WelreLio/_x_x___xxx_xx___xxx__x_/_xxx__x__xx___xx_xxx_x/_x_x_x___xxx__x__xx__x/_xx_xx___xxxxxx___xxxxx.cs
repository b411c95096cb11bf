/*
 * Extends JavaAttribute with a timestamp that may be null, allowing the value to be absent.
 */
using System;
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x._x_x_x___xxx__x__xx__x
{
    public class _xx_xx___xxxxxx___xxxxx : JavaAttribute
    {
        public System.Nullable<System.DateTime> ___x_x_x_x__xxxx__xxxxx { get; set; }
    }
}
