using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class deleItem : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        Text tt = transform.GetComponent<Text>();
        tt.DOFade(1, 0);
        // OnKill runs when the 4-second fade ends or is killed, removing the object.
        tt.DOFade(0, 4).OnKill(heidText);

    }
    void heidText() {
        DestroyImmediate(this.gameObject);
    }
}
