/*
 * Non-generic UnityEvent subclasses with fixed argument types, used as the types of typed events
 * elsewhere, such as AdsManager.OnAdWatched (bool) and GameEvents.ShowOfflinePopUp (an int and two
 * HugeNumbers). Listeners must match the argument order declared here.
 */
using UnityEngine.Events;

public class UnityEventVector3 : UnityEvent<UnityEngine.Vector3>{}
public class UnityEventFloat : UnityEvent<System.Single>{}
public class UnityEventDouble : UnityEvent<System.Double>{}
public class UnityEventString : UnityEvent<System.String>{}
public class UnityEventBool : UnityEvent<System.Boolean>{}
public class UnityEventHugeNumber : UnityEvent<HugeNumber>{}
public class UnityEventOneTimmy : UnityEvent<OneTimmyController>{}
public class UnityEventClownKilled : UnityEvent<bool, bool> { }
public class UnityEventToy : UnityEvent<AToy> { }
public class UnityEventAudiencePerson : UnityEvent<AAudiencePerson> { }
public class UnityEventData : UnityEvent<System.Collections.Generic.Dictionary<string, object>>{}
public class UnityEventRemoteProcedure : UnityEvent<System.String, System.Collections.Generic.Dictionary<string, object>>{}

public class UnityEventShowOfflinePopUp : UnityEvent<int, HugeNumber, HugeNumber> { }
