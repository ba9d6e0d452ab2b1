/*
 * A behaviour with no members of its own, so attaching it adds nothing.
 */
using UnityEngine;

public class ChameleonTransitionShaderController : MonoBehaviour
{
}
