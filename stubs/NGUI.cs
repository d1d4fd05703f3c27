// Stand-in for NGUI's widgets (global namespace, as NGUI has them): not NGUI, only the fields that src/ uses.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1;
}

public class UISprite : UIWidget {
	public float fillAmount = 1;
}
