/*
 * Per-enemy settings: a behaviour type and a speed, set in the Inspector.
 */
using UnityEngine;

public class EnemyComponent : MonoBehaviour {

    public ENEMYTYPE type;
    public float speed;
}
