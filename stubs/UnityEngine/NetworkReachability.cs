// Stand-in for the Unity engine: network reachability states.
namespace UnityEngine;

public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
