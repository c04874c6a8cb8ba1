using UnityEngine;

//Уничтожает дочерний обьект через время
public class Destroyer : MonoBehaviour
{
    public float life = 1.0f;
    void Update()
    {
        life -= Time.deltaTime;
        // Destroys its own GameObject and its children after life seconds of scaled time.
        if (life < 0) Destroy(gameObject);
    }
}
