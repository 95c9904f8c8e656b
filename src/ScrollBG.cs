using UnityEngine;

/// <summary>
/// Scrolls a material's texture horizontally and can make the object follow the player along x.
/// </summary>
public class ScrollBG : MonoBehaviour
{

    // Scrolling speed.
    public float scrollSpeed;
    // Saving the offset to revert later on when playing in the editor.
    private Vector2 savedOffset;
    private Renderer myrenderer;
    public bool scroll;
    public bool follow;
    public bool right, left;
    public Transform player, myTransform;
    private Vector3 playerPos;
    public float ZAxis;
    public string layername;
    public int order;
    private void Awake()
    {
        myTransform = transform;
        myrenderer = GetComponent<Renderer>();
        // Getting the original mainTexture offset.
        savedOffset = myrenderer.sharedMaterial.GetTextureOffset("_MainTex");

        myrenderer.sortingLayerName = layername;
        myrenderer.sortingOrder = order;
    }

    void Start()
    {
        
    }

    void Update()
    {
        Scroll();
        FollowPlayer();
    }

    /// <summary>
    /// Writes to sharedMaterial, so every renderer using that material scrolls together.
    /// </summary>
    void Scroll()
    {
        if(!scroll) { return; }
        if (left)
        {
            // Scroll the mainTexture based on time * speed, returning a value between 0 and 1.
            float x = Mathf.Repeat(Time.time * -scrollSpeed, 1);
            Vector2 offset = new Vector2(x, savedOffset.y);
            // Applying the offset to the renderer's mainTexture.
            myrenderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
        }
        // When both left and right are set, this branch runs last and its offset wins.
        if (right)
        {

            // Repeat keeps x in the range 0 to 1. For example, a time of 10 and a speed of 0.25
            // give 2.5, which becomes 0.5.
            float x = Mathf.Repeat(Time.time * scrollSpeed, 1);
            Vector2 offset = new Vector2(x, savedOffset.y);
            myrenderer.sharedMaterial.SetTextureOffset("_MainTex", offset);
        }
    }


    void FollowPlayer()
    {
        if(!follow) { return; }
        // y is pinned to 0 and z to ZAxis, so only x tracks the player.
        playerPos = new Vector3(player.position.x, 0 ,ZAxis);
        myTransform.position = playerPos;
    }


    void OnDisable()
    {
        // Reverting to the original mainTexture offset when the game stops.
        myrenderer.sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
    }
}
