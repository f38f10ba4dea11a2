// Stand-in for Photon PUN: the scripts name these namespaces in `using` lines only, so they are empty.
namespace Photon.Pun { }
namespace Photon.Pun.Demo.PunBasics { }
namespace Photon.Realtime { }
