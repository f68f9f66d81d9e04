/*
 * Rifle type with no members of its own; it uses GunBase behavior unchanged.
 */
using UnityEngine;

public class Scar : GunBase
{
}
