/*
 * Extends JavaAttribute with one string value and adds no behavior.
 */
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x._x_x_x___xxx__x__xx__x
{
    public class _xx__xxxx_x_x__x_x__x__x : JavaAttribute
    {
        public string _x__xxxx_x_x__xxxx_x__xx { get; set; }
    }
}
