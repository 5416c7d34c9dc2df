/*
 * Quest step that stores how many enemies must be killed.
 */
using UnityEngine;

public class KillEnemiesJob : MonoBehaviour
{
    public int CountEnemes;
}
