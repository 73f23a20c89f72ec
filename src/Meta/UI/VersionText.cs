/*
 * Shows the application version with a "v" prefix in the sibling Text, for example "v1.2".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Meta.UI
{
	[RequireComponent(typeof(Text))]
	public class VersionText : MonoBehaviour
	{
		void Awake()
		{
			GetComponent<Text>().text = "v" + Application.version;
		}
	}
}
