/*
 * Shows one umpire signal at a time under a shared root object. Each pop method activates the
 * root, deactivates all seven signal objects, then activates the requested one through pop, so
 * afterwards the requested signal is the only one of the seven left active. Start hides the root,
 * so no signal is visible until a pop method is called. hideAllAnimations deactivates the root
 * together with the signal objects. Callers reach it through the static instance.
 */
using UnityEngine;

public class UmpireDecisionPops : MonoBehaviour {
	    public GameObject umpireAnimationRoot;
		public Transform OUT;
		public Transform SIX;
		public Transform FOUR;
		public Transform NOBALL;
		public Transform WIDE;
		public Transform FREEHIT;
		public Transform NOTOUT;

		/// <summary>
		/// Set in Awake, so it is usable from other objects' Start calls; the last instance to wake
		/// wins.
		/// </summary>
		public static UmpireDecisionPops instance;
	
		void Awake(){
				instance = this;
		}

		// Use this for initialization
		void Start () {
			umpireAnimationRoot.SetActive(false);
		}

		private void pop(Transform t, float duration){
			t.gameObject.SetActive(true);
		}


		/// <summary>
		/// The requested signal is also switched off before pop switches it on, so its components
		/// get OnDisable and then OnEnable even if it was already showing, which restarts it on
		/// each call.
		/// </summary>
		public void popOUT(float duration){
			umpireAnimationRoot.SetActive(true);
			OUT.gameObject.SetActive(false);
			SIX.gameObject.SetActive(false);
			FOUR.gameObject.SetActive(false);
			NOBALL.gameObject.SetActive(false);
			WIDE.gameObject.SetActive(false);
			FREEHIT.gameObject.SetActive(false);
			NOTOUT.gameObject.SetActive(false);
			pop(OUT,duration);
		}

		public void popSIX(float duration){
			umpireAnimationRoot.SetActive(true);
			OUT.gameObject.SetActive(false);
			SIX.gameObject.SetActive(false);
			FOUR.gameObject.SetActive(false);
			NOBALL.gameObject.SetActive(false);
			WIDE.gameObject.SetActive(false);
			FREEHIT.gameObject.SetActive(false);
			NOTOUT.gameObject.SetActive(false);
			pop(SIX,duration);
		}

		public void popFOUR(float duration){
			umpireAnimationRoot.SetActive(true);
			OUT.gameObject.SetActive(false);
			SIX.gameObject.SetActive(false);
			FOUR.gameObject.SetActive(false);
			NOBALL.gameObject.SetActive(false);
			WIDE.gameObject.SetActive(false);
			FREEHIT.gameObject.SetActive(false);
			NOTOUT.gameObject.SetActive(false);
			pop(FOUR,duration);
		}

		public void popNOBALL(float duration){
			umpireAnimationRoot.SetActive(true);
			OUT.gameObject.SetActive(false);
			SIX.gameObject.SetActive(false);
			FOUR.gameObject.SetActive(false);
			NOBALL.gameObject.SetActive(false);
			WIDE.gameObject.SetActive(false);
			FREEHIT.gameObject.SetActive(false);
			NOTOUT.gameObject.SetActive(false);
				pop(NOBALL,duration);
		}
		public void popWIDE(float duration){
			umpireAnimationRoot.SetActive(true);
			OUT.gameObject.SetActive(false);
			SIX.gameObject.SetActive(false);
			FOUR.gameObject.SetActive(false);
			NOBALL.gameObject.SetActive(false);
			WIDE.gameObject.SetActive(false);
			FREEHIT.gameObject.SetActive(false);
			NOTOUT.gameObject.SetActive(false);
			pop(WIDE,duration);
		}
		public void popFREEHIT(float duration){
			umpireAnimationRoot.SetActive(true);
			OUT.gameObject.SetActive(false);
			SIX.gameObject.SetActive(false);
			FOUR.gameObject.SetActive(false);
			NOBALL.gameObject.SetActive(false);
			WIDE.gameObject.SetActive(false);
			FREEHIT.gameObject.SetActive(false);
			NOTOUT.gameObject.SetActive(false);
				pop(FREEHIT,duration);
		}
		public void popNOTOUT(float duration){
			umpireAnimationRoot.SetActive(true);
			OUT.gameObject.SetActive(false);
			SIX.gameObject.SetActive(false);
			FOUR.gameObject.SetActive(false);
			NOBALL.gameObject.SetActive(false);
			WIDE.gameObject.SetActive(false);
			FREEHIT.gameObject.SetActive(false);
			NOTOUT.gameObject.SetActive(false);
			pop(NOTOUT,duration);
		}

		/// <summary>
		/// Unlike the pop methods, this leaves the root inactive, and the next pop reactivates it.
		/// </summary>
		public void hideAllAnimations(){
			umpireAnimationRoot.SetActive(false);
			OUT.gameObject.SetActive(false);
			SIX.gameObject.SetActive(false);
			FOUR.gameObject.SetActive(false);
			NOBALL.gameObject.SetActive(false);
			WIDE.gameObject.SetActive(false);
			FREEHIT.gameObject.SetActive(false);
		}
}
