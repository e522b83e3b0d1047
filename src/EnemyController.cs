using UnityEngine;

/// <summary>
/// The AI enemy of the single-player duel. GameManager decides when it strikes; GameManager and
/// PlayerController switch its poses.
/// </summary>
public class EnemyController : MonoBehaviour
{
    [Header("References")]
    public GameObject enemyIdle;
    public GameObject enemyClash;
    public GameObject enemyWin;
    public GameObject enemyDeath;

    // Start is called before the first frame update
    void Start()
    {
        enemyIdle.SetActive(true);
        enemyClash.SetActive(false);
        enemyWin.SetActive(false);
        enemyDeath.SetActive(false);
    }
}
