using UnityEngine;

public class LevelIndex : MonoBehaviour
{
    [SerializeField]
    int levelClicked = 0;

    LevelSelection _refLevelSelection;
    // Start is called before the first frame update
    void Start()
    {
        _refLevelSelection = FindObjectOfType<LevelSelection>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LevelClicked()
    {
        if (_refLevelSelection != null)
        {
            _refLevelSelection.LevelClicked(levelClicked);
        }
    }

}
