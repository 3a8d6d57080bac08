using System.Collections;

/// <summary> A routine run step by step by the loader's loop, one step per frame </summary>
public class T70L_Routine {
	IEnumerator routine;
	internal bool _willStart = true;
	internal bool _ended;

	public T70L_Routine(IEnumerator routine) {
		this.routine = routine;
		BRAVOLIA_Loader.routines.Add(this);
	}

	public void StartRoutine() {
		_willStart = false;
		Update();
	}

	public void Update() {
		if (!routine.MoveNext()) {
			_ended = true;
			BRAVOLIA_Loader.routines.Remove(this);
		}
	}
}
