using UnityEngine;
public delegate void OnAnimaGroupEvent(LTAnimation target,bool intentToShow,
	int intros,int outros,int show,int hide);
