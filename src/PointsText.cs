using UnityEngine;

/// <summary>
/// The "+ N" popup that a shot bird leaves where it died; text is what it shows.
/// </summary>
public class PointsText : MonoBehaviour {

    public string text;
}
