/*
 * A name label that follows one player object. On enable it picks its sprite by reading its own
 * object name as a 1-based index into the ids that Loading drew into Tool.intList. Each frame it
 * sits above the target at a height that depends on the target's numsize, and it hides itself once
 * the target is inactive.
 */
using UnityEngine;
public class NameFllow : MonoBehaviour {

    public GameObject fllow;//对象
    Vector2 vec2 = Vector2.zero;
    float y;
    void OnEnable()
    {
        // The object name must parse as an integer; for example, "3" uses the third id drawn.
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Name/" + Tool.intList[int.Parse(name) - 1] + "@2x");

    }
    void Update()
    {
        vec2.x = fllow.transform.position.x;
        if (fllow.GetComponent<Character>() != null)
        {
            // A numsize outside 1–9 leaves y at its previous value.
            switch (fllow.GetComponent<Character>().numsize)
            {
                case 1:
                case 2:
                    y = 0.7f; break;
                case 3:
                case 4:
                    y = 0.8f; break;
                case 5:
                    y = 0.9f; break;
                case 6: y = 1f; break;
                case 7: y = 1.2f; break;
                case 8:
                case 9:
                    y = 1.4f; break;
            }
            vec2.y = y + fllow.transform.position.y;
            transform.position = vec2;
        };
        if (fllow.activeSelf == false)
        {
            // Deactivating itself stops Update until the label is enabled again.
            gameObject.SetActive(false);
        }
    }
}
