using UnityEngine;

public partial class UIMsgReceive : MonoBehaviour
{
}
