using UnityEngine;

/// <summary>
/// MonoBehaviour singleton: Instance is the instance kept in mInstance, looked up in the scene the
/// first time it is asked for.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T mInstance;

	public static T Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType<T>();
			}
			return mInstance;
		}
	}
}
