/*
 * A static entry point that spawns speech text from a prefab under the singleton's transform,
 * placed at a world point's screen position. The SCON overload also makes the text follow that
 * subject.
 */
using UnityEngine;

public class SpeakingBrain : MonoBehaviour
{
	static SpeakingBrain brain;
	public GameObject talk_pre;

	void Awake ()
	{
		brain = this;
	}

	static public SpeakingInstanceBrain Say(string msg,SCON subject)
	{
		SpeakingInstanceBrain sib = Say(msg,subject.transform.position);
		sib.Track(subject);
		return sib;
	}

	static public SpeakingInstanceBrain Say(string msg,Vector2 pos)
	{
		Vector2 scrpos = Camera.main.WorldToScreenPoint(pos);
		GameObject go = Instantiate(brain.talk_pre,scrpos,Quaternion.identity) as GameObject;
		// The object name is the first nine or fewer characters of the message.
		go.name = msg.Substring(0,Mathf.Min(9,msg.Length))+"...";
		// With worldPositionStays false, the screen position becomes a position local to this
		// transform.
		go.transform.SetParent(brain.transform,false);

		SpeakingInstanceBrain sib = go.GetComponent<SpeakingInstanceBrain>();
		sib.SetText(msg);
		return sib;
	}
}
