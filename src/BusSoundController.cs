/*
 * An empty MonoBehaviour that holds no fields and handles no engine messages.
 */
using UnityEngine;

public class BusSoundController : MonoBehaviour
{

}
