/*
 * Carries the outcome of an import as an id, a name, an error text, a success flag and a list of
 * links. The private constructor makes the three static factories the only way to build one, and
 * each factory supplies its own list.
 */
using System;
using System.Collections.Generic;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx.___xx_xx____xxx__
{
    public sealed class _xxx__x__x___xxx__xx___
    {
        public Guid __x____x_x__xxxxxxxxx { get; }

        public string _x_xxx_x__xx____x___xx_x { get; }

        public string _x__xx_xxx_x__x__xx_x_x { get; }

        public bool _x_xx_xx_x_x_xx_xxxxx_x_ { get; }

        public List<_xx_xx____x_xx__x__x_x_> _xxx___x_x____x_x___x_ { get; }

        /// <summary>
        /// The properties are get-only, but the links list is handed over as it is and stays
        /// mutable.
        /// </summary>
        private _xxx__x__x___xxx__xx___(Guid id, string name, string error, bool success, List<_xx_xx____x_xx__x__x_x_> links)
        {
            __x____x_x__xxxxxxxxx = id;
            _x_xxx_x__xx____x___xx_x = name;
            _x__xx_xxx_x__x__xx_x_x = error;
            _x_xx_xx_x_x_xx_xxxxx_x_ = success;
            _xxx___x_x____x_x___x_ = links;
        }

        /// <summary>
        /// Failure: an empty id and name, the given error and an empty list.
        /// </summary>
        public static _xxx__x__x___xxx__xx___ __xxx___x_xxxxx_____xxx(string error)
        {
            return new _xxx__x__x___xxx__xx___(Guid.Empty, "", error, false, new List<_xx_xx____x_xx__x__x_x_>());
        }

        /// <summary>
        /// Success with one link from id to parentId, using a fixed link kind. The parentId can be
        /// Guid.Empty.
        /// </summary>
        public static _xxx__x__x___xxx__xx___ _____xx__x_xx_x_x_x__xx_(Guid id, string name, Guid parentId)
        {
            return new _xxx__x__x___xxx__xx___(id, name, "", true, new List<_xx_xx____x_xx__x__x_x_>
            {
                new _xx_xx____x_xx__x__x_x_(id, parentId, ____xxxx_x__xx__x__x___.__x__xx_xxxx_xxxx_xxx__)
            });
        }

        /// <summary>
        /// Success with the caller's list stored as it is and an empty error.
        /// </summary>
        public static _xxx__x__x___xxx__xx___ _x_xxx_xx___xxxx_xx__(Guid id, string name, List<_xx_xx____x_xx__x__x_x_> links)
        {
            return new _xxx__x__x___xxx__xx___(id, name, "", true, links);
        }
    }
}
