using UnityEngine;

#pragma warning disable
#pragma warning restore
