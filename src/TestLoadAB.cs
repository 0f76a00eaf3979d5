/*
 * Loads the character asset bundle from streaming assets at start and instantiates its "test"
 * prefab; pressing R swaps in a new model with VRM components and a loaded animator controller.
 */
using UnityEngine;
using VRM;

public class TestLoadAB : MonoBehaviour
{
    private string path;
    private AssetBundle ab;
    private GameObject mikuObj;

    // Start is called before the first frame update
    void Start()
    {
        path=Application.streamingAssetsPath+"/character.ab";
        print(path);

        // The bundle stays loaded in ab, so every later R press instantiates from it without
        // reopening the file.
        ab = AssetBundle.LoadFromFile(path);

        GameObject aTestObj = ab.LoadAsset<GameObject>("test");
        Instantiate(aTestObj);
    }

    // Update is called once per frame
    void Update()
    {
        //按键对应一个动作
        if (Input.GetKeyDown(KeyCode.R))
        {
            // The previous model is destroyed before the replacement is created, so only one
            // instance exists after each press.
            GameObject.Destroy(mikuObj);
            mikuObj = Instantiate(ab.LoadAsset<GameObject>("Model_Miku_Cstm_F00"));
            VRM.VRMUtility.AddComponent(mikuObj, ResourcesMgr.GetInstance().Load<RuntimeAnimatorController>("AIIKVRM/VRMAnimatorController"));
        }

    }
}
