/*
 * At start, hides the five BoxHolder children and then shows exactly one, picked at random, so
 * each run shows a single package.
 */
using UnityEngine;

public class ForkLiftRandomPackage : MonoBehaviour {
    private Transform RC2;
    private GameObject Package_1;
    private GameObject Package_2;
    private GameObject Package_3;
    private GameObject Package_4;
    private GameObject Package_5;

	void Start () {
        Package_1 = transform.Find("BoxHolder_1").gameObject;
        Package_2 = transform.Find("BoxHolder_2").gameObject;
        Package_3 = transform.Find("BoxHolder_3").gameObject;
        Package_4 = transform.Find("BoxHolder_4").gameObject;
        Package_5 = transform.Find("BoxHolder_5").gameObject;
        Package_1.SetActive(false);
        Package_2.SetActive(false);
        Package_3.SetActive(false);
        Package_4.SetActive(false);
        Package_5.SetActive(false);

        // The integer overload of Random.Range excludes its maximum, so Num is 1 to 5, each
        // equally likely. With these bounds the final else branch is never taken.
        int Num = UnityEngine.Random.Range(1, 6);
        if (Num == 1) {
            Package_1.SetActive(true);
        }
        else if (Num == 2) {
            Package_2.SetActive(true);
        }
        else if (Num == 3) {
            Package_3.SetActive(true);
        }
        else if (Num == 4) {
            Package_4.SetActive(true);
        }
        else if (Num == 5) {
            Package_5.SetActive(true);
        }
        else {
            Package_1.SetActive(true);
        }
	}
}
