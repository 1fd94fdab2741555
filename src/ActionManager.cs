/*
 * Persistent singleton that passes each ActionPerformed given to SendAction to every handler
 * subscribed on ActionSent.
 */
using UnityEngine;

public class ActionManager : MonoBehaviour
{
	public delegate void OnActionSentEventHandler(ActionPerformed action);
	public OnActionSentEventHandler ActionSent;
	
	private static ActionManager instance=null;
	/// <summary>
	/// The first read creates the holder object and keeps it across scene loads.
	/// </summary>
	public static ActionManager Instance {
		get {
			if(instance==null)
			{
				GameObject obj=new GameObject();
				obj.AddComponent<ActionManager>();
				instance=obj.GetComponent<ActionManager>();
				instance.name="ActionManager";
				DontDestroyOnLoad(obj);
			}
			return instance;
		}
	}

	public void SendAction(ActionPerformed action)
	{
		// When there are no subscribers, the action is dropped without any error.
		if(ActionSent != null)
		{
			ActionSent(action);
		}
	}
}
