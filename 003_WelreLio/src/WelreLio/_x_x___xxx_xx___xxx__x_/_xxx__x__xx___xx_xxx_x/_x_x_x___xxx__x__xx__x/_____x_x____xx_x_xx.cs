/*
 * Extends JavaAttribute with one double-precision value and adds no behavior.
 */
using ___x___xxx_x_x__x_____x_ = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

namespace WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x._x_x_x___xxx__x__xx__x
{
    public class _____x_x____xx_x_xx : JavaAttribute
    {
        public double _x____xx_x_xx_x_x____x_ { get; set; }
    }
}
