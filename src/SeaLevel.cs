/*
 * Fills one recycled list board with fish drawn from named prefab pools. Reset stores the board
 * index, and Refresh first returns the previous fish. For each of the board's two depths, Refresh
 * then spawns normal, golden and special fish inside that depth's height band. Fish also go back
 * to their pools when the board is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeaLevel : MonoBehaviour, IRecycleLVItem
{
    int lastIndex;
    List<Fish> fishes = new List<Fish>();

    public void Reset(int index) {
        lastIndex = index;
        Refresh();
    }
    public void Refresh() {
        if (!Application.isPlaying)
            return;

        ReturnFish();

        int boardIndex = lastIndex;
        // A negative index leaves the board empty once its old fish have been returned.
        if (boardIndex < 0)
            return;

        int levelPerBoard = 2;
        int depthMin = boardIndex * levelPerBoard;
        // For example, board 3 covers depths 6 and 7.
        int depthMax = (boardIndex + 1) * levelPerBoard;

		int minH = 60;
		int maxH = SFUtils.SCREEN_HEIGHT-2*minH;
        // The screen height minus two 60-unit margins is split between the two depths, and each
        // depth takes the next band above minGround.
        int h = maxH / levelPerBoard;
        int minGround = minH;
        for (int depth = depthMin; depth < depthMax; depth++) {
            DepthVO depthVO = Economy.GetDepth(depth);

            GenerateFish("fish_normal", depthVO.normalId, minGround, minGround+h, depth, depthVO.normalCount);
            GenerateFish("fish_golden", depthVO.goldenId, minGround, minGround+h, depth, depthVO.goldenCount);
            GenerateFish("fish_special", depthVO.specialId, minGround, minGround+h, depth, depthVO.specialCount);
            minGround+= h;
        }
    }

    void ReturnFish() {
        for (int i = 0; i < fishes.Count; i++) {
            // Dead fish are not returned to a pool; they are only dropped from the list.
            if (fishes[i].isDead)
                continue;
            PrefabPool.Return(fishes[i].gameObject);
        }
        fishes.Clear();
    }
    void GenerateFish(string poolName, int fishType, int hMin, int hMax, int depth, int count) {
        if (count == 0) return;
        for (int i = 0; i < count; i++) {
            //=====================
            // Get a fish
            //----------------
            GameObject go = PrefabPool.Get(poolName);
            if (go == null) {
                Debug.LogWarning("Pool error : ");
                return;
            }

            Fish fish = go.GetComponent<Fish>();
            fish.Reset(fishType, depth, transform, hMin, hMax);
            fishes.Add(fish);
        }
    }

	private void OnDestroy() {
		ReturnFish();
	}
}
