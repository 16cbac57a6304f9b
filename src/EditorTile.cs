/*
 * Snaps a level-layout tile to whole grid units and colors it to show its role, both in the editor
 * and in play. Each frame Update puts the local position on integer x and y with z at 0 and tints
 * the child sprite; WasUsed removes the tile.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class EditorTile : MonoBehaviour {

    public bool important;
    public bool startposition;
    public bool endposition;
    SpriteRenderer ren;
    public bool takeStep = true;

    public int x { get { return Mathf.RoundToInt(transform.localPosition.x); } }

    public int y { get { return Mathf.RoundToInt(transform.localPosition.y); } }

    public Vector2 position { get { return transform.position; } }

    void Update() {

        if (ren == null) ren = GetComponentInChildren<SpriteRenderer>();
        transform.localPosition = new Vector3(Mathf.RoundToInt(transform.localPosition.x), Mathf.RoundToInt(transform.localPosition.y), 0f);

        // Start takes priority over end, and end over important; a tile with none of these set
        // shows half-strength black.
        if (startposition) {
            ren.color = Color.green * 0.5f;
        } else if (endposition) {
            ren.color = Color.red * 0.5f;
        } else if (important) {
            ren.color = Color.blue * 0.5f;
        } else {
            ren.color = Color.black * 0.5f;
        }
    }

    public void WasUsed() {
        Destroy(gameObject);
    }
}
