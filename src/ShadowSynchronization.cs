using UnityEngine;

public class ShadowSynchronization : MonoBehaviour
{
    private SpriteRenderer spriteRenderer = null;

	// Use this for initialization
	void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
	
	// Update is called once per frame
	void Update () {
        Transform parentTransform = transform.parent;
        // GetComponentInParent checks the parent itself first, so this copies the parent's sprite.
        spriteRenderer.sprite = parentTransform.GetComponentInParent<SpriteRenderer>().sprite;
    }
}
