/*
 * Plain data holder for two integer indices, with no behavior of its own.
 */
namespace WelreLio
{namespace _x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xxxx_x__xx_x_x_x__x
{
public class JavaIndexPair {
        public int FirstIndex { get; set; }
        public int SecondIndex { get; set; }
    }
}
}
