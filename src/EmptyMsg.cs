/*
 * Type with no fields, for messages whose payload carries nothing.
 */
using UnityEngine;

public class EmptyMsg
{

}
