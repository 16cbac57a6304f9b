using UnityEngine;

/// <summary>
/// The intro level's flower field: the stretch of ground from flowerStart to flowerEnd where the
/// flower balls float (FriendLand's Intro puts their columns at x 24 to 84).
/// </summary>
public class IntroLevel : MonoBehaviour {

    public float flowerStart = 24f, flowerEnd = 84f;

    public bool InFlowerField (Vector2 pos) {
        return pos.x > flowerStart && pos.x < flowerEnd;
    }

    public float FlowerStart () {
        return flowerStart;
    }
}
