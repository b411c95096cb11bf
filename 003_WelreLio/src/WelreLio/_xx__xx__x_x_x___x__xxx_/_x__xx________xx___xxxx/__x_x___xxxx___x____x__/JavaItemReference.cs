/*
 * Ties an item to its owner twice, by integer numbers and by Guids, with a kind value for the
 * reference.
 */
using System;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx.__x_x___xxxx___x____x__
{
    public class JavaItemReference
    {
        public int Number { get; set; }
        public int OwnerNumber { get; set; }
        public __xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____.__xxxx__xxxx__xx_x_____ Kind { get; set; }

        public Guid Id { get; set; }
        public Guid OwnerId { get; set; }
    }
}
