/*
 * Shows the parent Square's cageHPPreview in the HP text every frame; the Square is looked up once
 * in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cage : MonoBehaviour
{
    public Text HP;

    private Square square;

    private void Start()
    {
        square = transform.parent.GetComponent<Square>();
    }

    private void Update()
    {
		HP.text = string.Empty + square.cageHPPreview;
    }
}
