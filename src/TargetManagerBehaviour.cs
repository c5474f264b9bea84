/*
 * Subclasses the SDK's TargetManager without adding or overriding any member.
 */
using hiscene;
using UnityEngine;

public class TargetManagerBehaviour : TargetManager
{ 
}
