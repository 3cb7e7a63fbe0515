/*
 * Each frame, ends the game when the player's position falls on a visible pixel of this object's
 * rotated sprite. The player position is rotated back into the sprite's unrotated frame, checked
 * against the scaled half-extents, then mapped to a texture pixel whose alpha decides the hit. A
 * missing player is looked up again by tag.
 */
using UnityEngine;

public class ColorPerPixelDetectionWithRotation : MonoBehaviour
{
    private GameObject player;
    private Sprite sprite;
    private Texture2D texture;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag(Tags.PLAYER);
        sprite = GetComponent<SpriteRenderer>().sprite;
        texture = sprite.texture;
    }

	// Update is called once per frame
	void Update ()
    {
        if (CheckNoPlayer())
            return;

        if (Controller.c.collectibleUIController.shield.ItemActive())
            return;

        if (CheckCollision())
        {
            if (!PlayerController.p.IsGameOver())
            {
                TrackingEngine.te.CrashInDynTile();
            }
            Controller.c.GameOver();
        }
    }

    bool CheckCollision()
    {
        float width = sprite.bounds.extents.x * transform.localScale.x;
        float height = sprite.bounds.extents.y * transform.localScale.y;
        Vector3 pivot = transform.position;

        Vector3 playerPosition = new Vector3(player.transform.position.x, player.transform.position.y, 0);
        // Applying the inverse rotation about the pivot undoes this object's rotation, so the
        // axis-aligned bounds test below works.
        Vector3 transformedPlayerPos = RotateAround(playerPosition, pivot, Quaternion.Inverse(transform.rotation));

        if (pivot.y - height < transformedPlayerPos.y && pivot.y + height > transformedPlayerPos.y
            && pivot.x - width < transformedPlayerPos.x && pivot.x + width > transformedPlayerPos.x)
        {
            // Maps the offset to 0..1 across the sprite; e.g. half-width 2 and an offset of 1 from
            // the pivot give (1+2)/4 = 0.75, or pixel 48 on a 64-pixel texture.
            float texturePartX = (transformedPlayerPos.x - pivot.x + width) / (2 * width);
            float texturePartY = (transformedPlayerPos.y - pivot.y + height) / (2 * height);

            int pixelX = (int)(texturePartX * texture.width);
            int pixelY = (int)(texturePartY * texture.height);

            // Pixels with alpha at or below 0.05 count as empty, so faint edges don't register a
            // hit.
            if (texture.GetPixel(pixelX, pixelY).a > 0.05f)
            {
                return true;
            }
        }

        return false;
    }

    Vector3 RotateAround(Vector3 point, Vector3 pivot, Quaternion rotation)
    {
        Vector3 dir = point - pivot;
        dir = rotation * dir;
        dir = dir + pivot;
        return dir;
    }

    bool CheckNoPlayer()
    {
        if (null == player)
        {
            player = GameObject.FindGameObjectWithTag(Tags.PLAYER);

        }
        return null == player;
    }
}
