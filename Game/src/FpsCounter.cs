using UnityEngine;

public class FpsCounter : MonoBehaviour
{
    private const float _updateInterval = 1.0f;

    private UILabel _label;
    private float _updateTime = 0.0f;
    public float _SmoothTime = 1.0f;
    private float _smoothValue = 10.0f;
    private float _velocity = 10.0f;

    void Start()
    {
        _label = GetComponent<UILabel>();
        _label.text = string.Empty;
    }

    void Update()
    {
        float deltaTime = Time.deltaTime;
        // A frame with no time passed, as with a time scale of zero, has no rate to count.
        if (deltaTime == 0)
            return;
        float currFPS = (1.0f/deltaTime);

        // calculate SmoothDamp
        _smoothValue = Mathf.SmoothDamp(_smoothValue, currFPS, ref _velocity, _SmoothTime);

        // accumulative delta time
        _updateTime += deltaTime;
        // wait to update
        if (_updateTime < _updateInterval)
        {
            return;
        }
        // reset to init state
        _updateTime = 0.0f;
        // updae label
        _label.text = _smoothValue.ToString("F0");
    }
}
