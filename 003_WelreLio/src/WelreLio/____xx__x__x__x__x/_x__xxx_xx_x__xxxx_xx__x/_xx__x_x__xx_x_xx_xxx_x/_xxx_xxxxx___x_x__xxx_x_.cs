/*
 * Immutable record of an identifier, a name, a path, a flag and a list of links, built only
 * through its three static factories because the constructor is private. The path-only factory
 * gives an empty identifier and name, a false flag and no links, while the other two set the flag
 * to true and leave the path empty, differing only in whether the link list is built for the
 * caller or passed in.
 */
using MMclasses;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x._xx__x_x__xx_x_xx_xxx_x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;

namespace WelreLio.____xx__x__x__x__x._x__xxx_xx_x__xxxx_xx__x._xx__x_x__xx_x_xx_xxx_x
{
    public sealed class _xxx_xxxxx___x_x__xxx_x_
    {
        public Guid ____xxxx_x_xxxx_xx___ { get; }
        public string _x___x_xxxx_xx__x____xx { get; }
        public string __xx____x_x____xxx_x_ { get; }
        public bool _xx_x_xxxxx_x__x__xxxx_x { get; }
        public List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_x_x_x_x___xx__x_xxx_> ______xxxx__x___x____ { get; }

        private _xxx_xxxxx___x_x__xxx_x_(Guid id, string name, string path, bool isCreated,
            List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_x_x_x_x___xx__x_xxx_> links)
        {
            ____xxxx_x_xxxx_xx___ = id;
            _x___x_xxxx_xx__x____xx = name;
            __xx____x_x____xxx_x_ = path;
            _xx_x_xxxxx_x__x__xxxx_x = isCreated;
            ______xxxx__x___x____ = links;
        }

        public static _xxx_xxxxx___x_x__xxx_x_ _x_xx_x__xxxxx_xx___xxx(string path)
        {
            return new _xxx_xxxxx___x_x__xxx_x_(Guid.Empty, "", path, false,
                new List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_x_x_x_x___xx__x_xxx_>());
        }
        /// <summary>
        /// The new list holds exactly one Included link built from id and parentId, in that order.
        /// </summary>
        public static _xxx_xxxxx___x_x__xxx_x_ ___xx_xx__x____xx__xxx_(Guid id, string name,  Guid parentId)
        {
            return new _xxx_xxxxx___x_x__xxx_x_(id, name, "", true,
                new List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_x_x_x_x___xx__x_xxx_>() { new WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_x_x_x_x___xx__x_xxx_(id, parentId, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.___x___x____x___xx.Included)});
        }
        public static _xxx_xxxxx___x_x__xxx_x_ _x__x_xx__x___xxx__x_(Guid id, string name, List<WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._x_x_x_x_x___xx__x_xxx_> links)
        {
            // The caller's list is stored as is, so later changes to that list show through the
            // property.
            return new _xxx_xxxxx___x_x__xxx_x_(id, name, "", true, links);
        }
    }

}
