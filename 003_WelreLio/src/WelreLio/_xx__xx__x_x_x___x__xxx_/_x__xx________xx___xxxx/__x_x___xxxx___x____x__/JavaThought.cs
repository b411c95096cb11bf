/*
 * Holds one thought record: a public Guid field, a number, the thought object, an optional
 * modification date and a flag.
 */
using System;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    public class JavaThought
    {
        public Guid Id;
        public int Number { get; set; }
        public __xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ Thought { get; set; }
        public DateTime? ModificationDate { get; set; }
        public bool Flag { get; set; }
    }
}
