/*
 * Names music tracks and gives each one a Label string. None comes first with an empty label, so
 * the enum's default value is None. The first group of named members has labels ending in _48,
 * while BGM_01 through BGM_40 have labels equal to their own names. Title here has the same label
 * as Title in BgmCue.
 */
namespace Galmeza
{
    public enum BgmID
    {
        [Label("")]
        None,
        [Label("BGM_02_48")]
        Title,
        [Label("BGM_03_48")]
        TechnologyGalmeza,
        [Label("BGM_04_48")]
        Dojo,
        [Label("BGM_05_48")]
        Mystic,
        [Label("BGM_06_48")]
        Battle,
        [Label("BGM_07_48")]
        Enemy,
        /// <summary>
        /// This member has no descriptive name and uses its label as its name.
        /// </summary>
        [Label("BGM_08_48")]
        BGM_08_48,
        [Label("BGM_09_48")]
        Rival,
        [Label("BGM_16_48")]
        Quiz,
        [Label("BGM_17_48")]
        Home,
        [Label("BGM_18_48")]
        SecretBase,
        [Label("BGM_19_48")]
        GalmezaProduction,
        [Label("BGM_20_48")]
        ZekeTheme,
        [Label("BGM_21_48")]
        EmperorTheme,
        [Label("BGM_22_48")]
        AnotherDimension,
        /// <summary>
        /// From here on each member name equals its label. Because the earlier labels add the _48
        /// suffix, BGM_02 and BGM_02_48 stay distinct.
        /// </summary>
        [Label("BGM_01")]
        BGM_01,
        [Label("BGM_02")]
        BGM_02,
        [Label("BGM_03")]
        BGM_03,
        [Label("BGM_04")]
        BGM_04,
        [Label("BGM_05")]
        BGM_05,
        [Label("BGM_06")]
        BGM_06,
        [Label("BGM_07")]
        BGM_07,
        [Label("BGM_08")]
        BGM_08,
        [Label("BGM_09")]
        BGM_09,
        [Label("BGM_10")]
        BGM_10,
        [Label("BGM_11")]
        BGM_11,
        [Label("BGM_12")]
        BGM_12,
        [Label("BGM_13")]
        BGM_13,
        [Label("BGM_14")]
        BGM_14,
        [Label("BGM_15")]
        BGM_15,
        [Label("BGM_16")]
        BGM_16,
        [Label("BGM_17")]
        BGM_17,
        [Label("BGM_18")]
        BGM_18,
        [Label("BGM_19")]
        BGM_19,
        [Label("BGM_20")]
        BGM_20,
        [Label("BGM_21")]
        BGM_21,
        [Label("BGM_22")]
        BGM_22,
        [Label("BGM_23")]
        BGM_23,
        [Label("BGM_24")]
        BGM_24,
        [Label("BGM_25")]
        BGM_25,
        [Label("BGM_26")]
        BGM_26,
        [Label("BGM_27")]
        BGM_27,
        [Label("BGM_28")]
        BGM_28,
        [Label("BGM_29")]
        BGM_29,
        [Label("BGM_30")]
        BGM_30,
        [Label("BGM_31")]
        BGM_31,
        [Label("BGM_32")]
        BGM_32,
        [Label("BGM_33")]
        BGM_33,
        [Label("BGM_34")]
        BGM_34,
        [Label("BGM_35")]
        BGM_35,
        [Label("BGM_36")]
        BGM_36,
        [Label("BGM_37")]
        BGM_37,
        [Label("BGM_38")]
        BGM_38,
        [Label("BGM_39")]
        BGM_39,
        /// <summary>
        /// BGM_40 is last, so tracks added after it leave earlier values unchanged.
        /// </summary>
        [Label("BGM_40")]
        BGM_40
    }
}
