// Replacement for the NGUI add-on: widgets keep their state, nothing is drawn.
using UnityEngine;

/// <summary>A text widget.</summary>
public class UILabel : MonoBehaviour
{
	/// <summary>The shown text.</summary>
	public string text;
}

/// <summary>An image widget.</summary>
public class UISprite : MonoBehaviour
{
}

/// <summary>A widget that shows a texture through a material.</summary>
public class UITexture : MonoBehaviour
{
	/// <summary>The material that holds the texture.</summary>
	public Material material;
}

/// <summary>A text entry field.</summary>
public class UIInput : MonoBehaviour
{
	/// <summary>The label that shows the entered text.</summary>
	public UILabel label;
}

/// <summary>Sends a message to a target when the object is clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
	/// <summary>When the message is sent.</summary>
	public enum Trigger { OnClick }

	/// <summary>Receiver of the message; null means this object.</summary>
	public GameObject target;
	/// <summary>Name of the method called.</summary>
	public string functionName;
	/// <summary>When the message is sent.</summary>
	public Trigger trigger = Trigger.OnClick;

	void OnClick ()
	{
		GameObject go = (target != null) ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Helper functions.</summary>
public static class NGUITools
{
	/// <summary>Activates or deactivates the object; null is ignored.</summary>
	public static void SetActive (GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	/// <summary>A random integer from min to max, both included.</summary>
	public static int RandomRange (int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}
