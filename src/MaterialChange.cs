using UnityEngine;

public class MaterialChange : MonoBehaviour {

    int ballMaterialNo;

    public Material[] playerMaterial;

    void Awake () {
        // A missing key gives index 0. The stored index must lie inside playerMaterial.
        ballMaterialNo = PlayerPrefs.GetInt("CurrentBall");                         //get playerprefs current ball number
        GetComponent <Renderer> ().material = playerMaterial[ballMaterialNo];       //assign player material to the respective index

    }
}
