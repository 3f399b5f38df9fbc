using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour
{
	//Scene 0 là menu, 1 là màn chơi
	public void LoadLevel(int sceneIndex)
	{
		SceneManager.LoadScene(sceneIndex);
	}
}
