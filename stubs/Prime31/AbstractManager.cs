// Stands in for Prime31's plugins: AbstractManager, the base of their event managers.
using UnityEngine;

namespace Prime31
{
	public class AbstractManager : MonoBehaviour
	{
	}
}
