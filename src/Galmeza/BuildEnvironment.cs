/*
 * Lists build targets from Offline to Production, each labelled with its own member name.
 */
namespace Galmeza
{
    public enum BuildEnvironment
    {
        [Label("Offline")]
        Offline,
        [Label("LocalNetwork")]
        LocalNetwork,
        [Label("Development")]
        Development,
        [Label("Staging")]
        Staging,
        [Label("Production")]
        Production
    }
}
