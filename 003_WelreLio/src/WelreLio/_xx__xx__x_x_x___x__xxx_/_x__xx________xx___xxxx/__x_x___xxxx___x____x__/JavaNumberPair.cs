/*
 * A plain holder for two integers, First and Second.
 */
namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    public class JavaNumberPair
    {
        public int First { get; set; }
        public int Second { get; set; }
    }
}
