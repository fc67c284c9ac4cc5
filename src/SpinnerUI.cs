/*
 * Spins the spinner transform about the z axis at speed degrees per second, wrapping the
 * accumulated angle back below 360.
 */
using UnityEngine;
using TMPro;

public class SpinnerUI : MonoBehaviour
{
    public RectTransform spinner;
    public float speed;

    private float _degrees;

    private void Update()
    {
        _degrees += (Time.deltaTime * speed);

        if (_degrees > 360.0f)
        {
            _degrees -= 360.0f;
        }

        spinner.rotation = Quaternion.Euler(0.0f, 0.0f, _degrees);
    }

    private void Awake()
    {
        _degrees = 0.0f;
    }
}
