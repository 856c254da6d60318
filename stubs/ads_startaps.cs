// Stand-in for the StartApp ad service, which is not rebuilt here: it shows no ad, and prints that one was asked for.
using UnityEngine;

public class ads_startaps : MonoBehaviour {

	public virtual void showads () {
		Debug.Log("ad asked for (StartApp stand-in: no ad shown)");
	}

	public virtual void Start_sTartaps () {
		Debug.Log("StartApp started (stand-in: no ad shown)");
	}
}
