/*
 * Three levels numbered 1 to 3, labelled M1 to M3. No member is 0, so the default value has no
 * name.
 */
using System;
using System.ComponentModel;

namespace WelviDor.Data.Model
{
    /// <summary>
    /// 层级
    /// </summary>
    [Flags]
    public enum AccountType 
    {
        [Description("M1")]
        Mfirs = 1,
        [Description("M2")]
        Msecond = 2,
        [Description("M3")]
        Mthird = 3,
    }
}
