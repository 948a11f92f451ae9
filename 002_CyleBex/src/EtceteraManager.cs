/*
 * An empty manager type whose behavior is inherited entirely from AbstractManager.
 */
using UnityEngine;
using Prime31;


public class EtceteraManager : AbstractManager
{
}
