/*
 * Immutable result of creating an entry: an Id, a name, a message, a success flag and a list of
 * links. Because the constructor is private, instances come only from the three static factories.
 */
using System.Collections.Generic;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__._x___xxxx___xxx___xx_x_
{
    public sealed class _xx_xxx___xx_x____x_xx_ {

        public System.Guid _x_x__xx___x_xxx__xxx_ { get; }

        public string __x_xx_xx_xx__xx__xx__xx { get; }

        public string __xx_x_______xxx__xx_x__ { get; }

        public bool _xx_x__x__x_xxxx_x__ { get; }

        /// <summary>
        /// The property has no setter, but the list it returns can still be changed.
        /// </summary>
        public List<_______xx_x__x__xxx_x__x> ____xx____x_xx_x__xx { get; }

        private _xx_xxx___xx_x____x_xx_
                (
                    System.Guid id,
                    string name,
                    string message,
                    bool succeeded,
                    List<_______xx_x__x__xxx_x__x> links
                ) {
            _x_x__xx___x_xxx__xxx_ = id;
            __x_xx_xx_xx__xx__xx__xx = name;
            __xx_x_______xxx__xx_x__ = message;
            _xx_x__x__x_xxxx_x__ = succeeded;
            ____xx____x_xx_x__xx = links;
        }
        
        /// <summary>
        /// Failure result: Guid.Empty, an empty name, success false and an empty but non-null link
        /// list, so callers can iterate the links without a null check.
        /// </summary>
        public static _xx_xxx___xx_x____x_xx_ _xxxxxx__xxxxx_xxxxx_xx_(string message) {
            return new _xx_xxx___xx_x____x_xx_(System.Guid.Empty, "", message, false, new List<_______xx_x__x__xxx_x__x>());
        }

        /// <summary>
        /// Success result with exactly one link, from the new id to parentId, even when parentId is
        /// Guid.Empty.
        /// </summary>
        public static _xx_xxx___xx_x____x_xx_ _x_x_______x_x_xx_x_xx_
                (
                    System.Guid id,
                    string name,
                    System.Guid parentId
                ) {
            return new _xx_xxx___xx_x____x_xx_
                            (
                                id,
                                name,
                                "",
                                true,
                                new List<_______xx_x__x__xxx_x__x>()
                                {
                                    new _______xx_x__x__xxx_x__x(id, parentId, ____x_x__x___xxx_x_xx_.__xx_x__x__x_xxxx_x__)
                                }
                            );
        }

        /// <summary>
        /// Success result that stores the caller's list itself rather than a copy, so later changes
        /// to that list show through this result.
        /// </summary>
        public static _xx_xxx___xx_x____x_xx_ __x_x__xxxx__xx__xxx_x_x
        (
            System.Guid id,
            string name,
            List<_______xx_x__x__xxx_x__x> links
            ) {
            return new _xx_xxx___xx_x____x_xx_(id, name, "", true, links);
        }
    }
}
