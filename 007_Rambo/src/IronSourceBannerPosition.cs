using UnityEngine;


/***********************************************/
/*************** ENUM DEFINITIONS **************/
/***********************************************/

//Banner api types
public enum IronSourceBannerPosition { TOP = 1, BOTTOM = 2};
