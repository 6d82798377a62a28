/*
 * UI toggle handlers that switch EasyTouch auto-select and picked-object auto-update, and add or
 * remove layers 8, 9 and 10 from the 3D pickable layer mask.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class MultiLayerUI : MonoBehaviour {

    #region UI triger
    public void SetAutoSelect(bool value){
		EasyTouch.SetEnableAutoSelect (value);
	}

	public void SetAutoUpdate(bool value){
		EasyTouch.SetAutoUpdatePickedObject (value);
	}

	public void Layer1(bool value){	

		LayerMask mask = EasyTouch.Get3DPickableLayer();
        if (value)
			mask = mask | 1<<8;
		else{
            // Complementing the mask, OR-ing in the bit and complementing again gives mask AND NOT
            // bit. For example, 0b1_0000_0001 with bit 8 becomes 0b1, which clears only layer 8.
            mask = ~mask;
			mask = ~(mask | 1<<8);
		}

		EasyTouch.Set3DPickableLayer(mask);
	}

	public void Layer2(bool value){
		LayerMask mask = EasyTouch.Get3DPickableLayer();
        if (value)
			mask = mask | 1<<9;
		else{
			// The same double complement clears layer 9 and leaves every other layer as it was.
			mask = ~mask;
			mask = ~(mask | 1<<9);
		}

		EasyTouch.Set3DPickableLayer(mask);
	}	

	public void Layer3(bool value){
		LayerMask mask = EasyTouch.Get3DPickableLayer();
        if (value)
			mask = mask | 1<<10;
		else{
			// Clears layer 10 in the same way.
			mask = ~mask;
			mask = ~(mask | 1<<10);
		}

		EasyTouch.Set3DPickableLayer(mask);
	}
    #endregion

}
