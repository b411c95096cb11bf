/*
 * Holds the outcome of an import as an immutable record: id, name, message, success flag and a
 * list of items. The constructor is private, so instances come only from the three factories.
 * These give a failure that carries just a message, a success whose one item pairs the new id with
 * a parent id, and a success with a list the caller supplies.
 */
using System;
using System.Collections.Generic;
using WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_;

namespace WelreLio.____x___xxxxx_x_xx_xxxx._x__x_x__x_x__xxxxx_x_x_.__x_xx_x_xxx_xx_xx____x_ {
    public sealed class _x_xxxxx_xx__x__xxx___x {
        /// <summary>
        /// The identifier of welrelio
        /// </summary>
        public System.Guid _x__x__xxxx____x___x__x {
            get;
        }
        /// <summary>
        /// The name of the brains
        /// </summary>
        public string _______x__x_xxx__x_xx {
            get;
        }
        public string ___x___x____xx__x___x_xx {
            get;
        }
        public bool _x_xxx____x____x_x____ {
            get;
        }
        public System.Collections.Generic.List<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x___x_x________x_x____x> _xxx_xx___x_x__x____xx_x {
            get;
        }

        private _x_xxxxx_xx__x__xxx___x(System.Guid id, string name, string message, bool success, System.Collections.Generic.List<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x___x_x________x_x____x> items) {
            _x__x__xxxx____x___x__x = id;
            _______x__x_xxx__x_xx = name;
            ___x___x____xx__x___x_xx = message;
            _x_xxx____x____x_x____ = success;
            // Keeps the caller's list reference itself, so later changes to that list show through
            // this property.
            _xxx_xx___x_x__x____xx_x = items;
        }
        public static _x_xxxxx_xx__x__xxx___x ___x__xx__xx_x______xx_(string message) {
            // A failure has Guid.Empty, an empty name and an empty list rather than null, so
            // readers can enumerate its items without a null check.
            return new _x_xxxxx_xx__x__xxx___x(System.Guid.Empty, "", message, false, new System.Collections.Generic.List<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x___x_x________x_x____x>());
        }

        public static _x_xxxxx_xx__x__xxx___x __xxx_x__xx____x_x_x_x_x(System.Guid id, string name, System.Guid parentId) {
            // The single item repeats id and pairs it with parentId under one fixed kind value.
            return new _x_xxxxx_xx__x__xxx___x(id, name, "", true,
                new System.Collections.Generic.List<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x___x_x________x_x____x>() { new WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x___x_x________x_x____x(id, parentId, WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x_x_x___x_xxxx______.___x___x______xx_x_x_x) });
        }

        public static _x_xxxxx_xx__x__xxx___x ___x_____xx___x_xxx_xxx(System.Guid id, string name, System.Collections.Generic.List<WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x___x_x________x_x____x> items) {
            return new _x_xxxxx_xx__x__xxx___x(id, name, "", true, items);
        }
    }
}
