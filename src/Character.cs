using System.Collections;
using UnityEngine;
/// <summary>
/// What the player and the opponents share: size, bumps, growth, death and the reset between rounds.
/// </summary>
public abstract class Character : MonoBehaviour
{
    public Rigidbody2D rigid;
    public SpriteRenderer spriteRenderer;
    public Skin Skin;
    public string path = "Character/";//图片路径
    public int numsize = 1;//大小，1到9
    public bool isDead;
    public GameObject lastOne;//最后撞自己的角色
    public Coroutine c;//LoseController协程
    public WaitForSeconds waitForSeconds = new WaitForSeconds(0.5f);//撞后失控的时间
    float pushSpeed = 6;//同样大小时被撞开的速度
    bool isPlaced;
    Vector3 startPosition;

    public virtual void init()
    {
        isDead = false;
        if (!isPlaced)//记住第一次出现的位置
        {
            isPlaced = true;
            startPosition = transform.position;
        }
    }

    /// <summary>
    /// Undoes what a round changed, so that the next enable starts fresh.
    /// </summary>
    public void disactive()
    {
        numsize = 1;
        isDead = false;
        lastOne = null;
        GetComponent<Collider2D>().isTrigger = false;
        spriteRenderer.color = Color.white;
        if (GetComponent<TrailRenderer>() != null)
        {
            GetComponent<TrailRenderer>().enabled = true;
        }
        if (rigid != null)
        {
            rigid.velocity = Vector2.zero;
        }
        transform.position = startPosition;
    }

    /// <summary>
    /// A bump by another character pushes this one away, the harder the bigger the other is, and
    /// takes control away for waitForSeconds.
    /// </summary>
    public virtual void EnterCollision(Collision2D collision)
    {
        Character other = collision.gameObject.GetComponent<Character>();
        if (other == null)
        {
            return;
        }
        lastOne = collision.gameObject;
        Vector2 away = transform.position - collision.gameObject.transform.position;
        rigid.velocity = away.normalized * (pushSpeed * other.numsize / numsize);
        c = StartCoroutine(LoseController());
    }

    public abstract IEnumerator LoseController();

    public virtual void BecomeBigger(int size)
    {
        numsize = System.Math.Min(numsize + size, 9);
        spriteRenderer.sprite = Resources.Load<Sprite>(path + Tool.SizeToString(numsize) + Tool.SkinToString(Skin));
    }

    /// <summary>
    /// Fades the sprite out over a second, then deactivates the object.
    /// </summary>
    public IEnumerator Disappear()
    {
        Color color = spriteRenderer.color;
        while (color.a > 0)
        {
            color.a -= Time.deltaTime;
            spriteRenderer.color = color;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
