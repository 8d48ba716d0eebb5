/*
 * Two settings scopes: None (0, the default, labelled as site) and APP (1).
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model {
    [Flags]
    public enum ConfigType {
        [Description("站点")]
        None = 0,
        [Description("APP")]
        APP = 1,
    }
}
