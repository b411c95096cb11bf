/*
 * Describes a link from one numbered item to another, with a public Guid field, the link object,
 * an optional modification date and integer kind, style and flags.
 */
using System;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    public class JavaLink
    {
        public Guid Id;
        public int Number { get; set; }
        public int FromNumber { get; set; }
        public int ToNumber { get; set; }

        public __xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x Link { get; set; }
        public DateTime? ModificationDate { get; set; }
        public int Kind { get; set; }
        public int Style { get; set; }
        public int Flags { get; set; }
    }
}
