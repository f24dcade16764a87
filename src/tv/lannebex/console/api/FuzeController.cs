/*
 * Holds fixed integer codes for controller buttons and axes, with two arrays listing every button
 * code and every axis code for looping. Nothing here reads input.
 */
namespace tv.lannebex.console.api
{
	public class FuzeController
	{
	    //按键值的定义
	    public const int BUTTON_Y = 100;
	    public const int BUTTON_B = 97;
	    public const int BUTTON_A = 96;
	    public const int BUTTON_X = 99;
	    public const int BUTTON_L1 = 102;
	    public const int BUTTON_R1 = 103;
	    public const int BUTTON_L2 = 104;
	    public const int BUTTON_R2 = 105;
	    public const int BUTTON_DPAD_UP = 19;
	    /// <summary>
	    /// A button code and an axis code can share a number: 22 is both BUTTON_DPAD_RIGHT and
	    /// AXIS_R2, so the two sets must not be mixed in one lookup.
	    /// </summary>
	    public const int BUTTON_DPAD_RIGHT = 22;
	    public const int BUTTON_DPAD_DOWN = 20;
	    public const int BUTTON_DPAD_LEFT = 21;
	    public const int BUTTON_BACK = 4;
	    public const int BUTTON_START = 108;
	    public const int BUTTON_SELECT = 109;
	    public const int BUTTON_FUZE = 3;
	    public const int BUTTON_LS = 106;
	    public const int BUTTON_RS = 107;
	 
	    // 按键对应的值
	    public static int[] buttons = new int[]{
		BUTTON_Y,
		BUTTON_B,
	    	BUTTON_A,
	    	BUTTON_X,
	  	BUTTON_L1,
	    	BUTTON_R1,
	    	BUTTON_L2,
	    	BUTTON_R2,
	    	BUTTON_DPAD_UP,
	    	BUTTON_DPAD_RIGHT,
	    	BUTTON_DPAD_DOWN,
	    	BUTTON_DPAD_LEFT,
	    	BUTTON_BACK,
	    	BUTTON_START,
	    	BUTTON_SELECT,
	    	BUTTON_FUZE,
	    	BUTTON_LS,
	    	BUTTON_RS
	    };
	    
	    /// <summary>
	    /// Axis codes are not consecutive, so walking them should go through allAxis rather than a
	    /// numeric range.
	    /// </summary>
	    public const int AXIS_HAT_X = 15;
	    public const int AXIS_HAT_Y = 16;
	    
	    public const int AXIS_LS_X = 0;
	    public const int AXIS_LS_Y = 1;
	    
	    public const int AXIS_RS_X = 11;
	    public const int AXIS_RS_Y = 14;
	    
	    public const int AXIS_LTRIGGER = 17;
	    public const int AXIS_RTRIGGER = 18;
	    
	    public const int AXIS_L2 = 23;
	    public const int AXIS_R2 = 22;

	    /// <summary>
	    /// Neither array uses this count; arrays sized by it would take controller indices 0
	    /// through 3.
	    /// </summary>
	    public const int MAX_CONTROLLERS = 4;
	    // 设备对应的轴
	    public static int[] allAxis = new int[]{
	    	AXIS_LS_X,
	    	AXIS_LS_Y,
	    	AXIS_RS_X,
	    	AXIS_RS_Y,
	    	AXIS_LTRIGGER,
	    	AXIS_RTRIGGER,
	    	
	    	AXIS_L2,
	    	AXIS_R2,
	    	AXIS_HAT_X,
	    	AXIS_HAT_Y
	    };
	    }
}
