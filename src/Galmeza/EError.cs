/*
 * Error codes whose values match the digits in their names, so 0xcb is 203, 0xcc is 204 and 0x3e8
 * is 1000. WWWError is -1.
 */
namespace Galmeza
{
    public enum EError
    {
        WWWError = -1,
        E0000_Error = 0,
        E0001_FailedLogin = 1,
        E0002_Ban = 2,
        E0003_SessionTimeout = 3,
        E0004_OverlapUuid = 4,
        E0013_NeedUpdate = 13,
        E0014_UnknownAppliVersion = 14,
        E0015_Maintenance = 15,
        E0100_Ban = 100,
        E0203_RegisteredUser = 0xcb,
        E0204_FailedCreateAcount = 0xcc,
        E1000_Timeout = 0x3e8
    }
}
