/*
 * Turns Unity input into game actions: holding Return toggles pause once per press, freezing time
 * and hiding Camera2, and resuming restores time and shows Camera2. LeftClicked and RightClicked
 * either consume the public isLeft/isRight flags in keyboard mode or test touches by screen half
 * in touch mode. That mode is read from Global.showKeys once, in Start, which must also run before
 * pause can use m_Camera2.
 */
using UnityEngine;

public class KongZhi : MonoBehaviour {
	GameObject m_Camera2;														//暂停的时候切换相机的控制变量
	bool ControlPattern;														//用于控制模式
	bool Stop_Loap = false;														//防止按住回车时重复切换暂停
	/// <summary>
	/// Resuming always restores this fixed 1.25 set in Start, whatever scale was in use before
	/// pausing.
	/// </summary>
	float TimeScale;															//暂停和继续的时候Timescape的保存值
	public  bool isLeft;														//用于判断鼠标左键是否按下
	public  bool isRight;														//用于判断鼠标右键是否按下
	void Awake(){
	}

	void Start(){
		m_Camera2 = GameObject.Find ("Camera2");								//查找到名字为Camera2的物体
		ControlPattern = Global.showKeys; 										//用于控制模式，当全局变量中的值为true的时候，将键盘模式转换为触碰控制
		TimeScale = 1.25f;														//设定正常状态下的Timescape值
	}
	public void ZanTing(){
		if (Input.GetKeyDown (KeyCode.Return)) {								//判断回车是否按下
			if(!Stop_Loap){														//判断本次按键是否已处理
				Stop_Loap = true;												//标记本次按键已处理
				pause();														//调用暂停函数
				}
			}
		else if(Input.GetKeyUp(KeyCode.Return)){								//判断回车是否抬起
			Stop_Loap = false;													//允许下一次按键切换暂停
		}
	}
	public void  pause(){
		// The exact comparison works because pause itself writes a literal 0.
		if(Time.timeScale == 0){												//判断Timescape是否等于0
			Time.timeScale = TimeScale;											//恢复游戏运行
			m_Camera2.camera.enabled = true;									//游戏恢复运行时启用Camera2
		}else{
			Time.timeScale = 0;													//将Timescape设置为0则为暂停，当游戏处于暂停的时候，游戏冻结
			m_Camera2.camera.enabled = false;									//游戏暂停时关闭Camera2
		}
	}
	public bool LeftClicked(){
		if(!ControlPattern){
			// Reading clears the flag, so one press counts once: after isLeft becomes true, the
			// first call returns true and the next returns false.
			bool temp = isLeft;													//临时将isLeft赋值给temp
			isLeft = false;														//将isLeft设置为false
			return temp;														//返回temp到调用函数中
		}
		foreach(Touch  touch in Input.touches){									//第二种模式，用触碰控制
			if(touch.position.x<Screen.width/2){								//判断触摸位置是否在左侧
				// With a screen 1000 high, touches above y=800 are ignored, since touch y grows
				// upward from the bottom.
				if(touch.position.y <= Screen.height*0.8){						//触摸位置不能在屏幕最上方的区域
					return true;												//将布尔型的值返回给调用函数
				}
			}
		}
		
		return false;															//如果都不满足则返回false值到调用函数
	}

	public bool RightClicked(){
		if(!ControlPattern){
			bool temp = isRight;												//功能同上面函数中的
			isRight = false;													//功能同上面函数中的
			return temp;														//功能同上面函数中的
		}
		foreach( Touch  touch in Input.touches){								//功能同上面函数中的
			// Unlike the left side, the right half has no height limit.
			if(touch.position.x >= Screen.width/2){								//判断触摸位置是否在右侧
					return true;												//功能同上面函数中的
			}
		}
		return false;															//功能同上面函数中的
	}
	public bool Clicked(){
		if(Application.isEditor && Input.GetKey(KeyCode.Mouse0)){				//判断鼠标左键是否按下，并且是否游戏运行在编辑器中
			if(Input.mousePosition.x>=Screen.width/2){							//判断鼠标点击的位置是否在右侧
				return true;													//将布尔型的值返回给调用函数
			}
		}
		foreach(Touch touch in Input.touches){									//遍历所有触碰点
			if(touch.position.x>=Screen.width/2){								//触碰点的位置是否在右侧
				return true;													//返回布尔型数据
			}
		}
		return false;															//如果没有满足条件则返回布尔型的false值到调用函数
	}
	public bool Clicked1(){
		if(Application.isEditor && Input.GetKey(KeyCode.Mouse0)){				//功能介绍如上
			if(Input.mousePosition.x>=Screen.width/2){							//功能介绍如上
				return true;													//功能介绍如上
			}
		}
		foreach(Touch touch in Input.touches){									//有任意触碰点即返回
			// Any touch at all returns true, wherever it is, unlike Clicked.
			return true;														//功能介绍如上
		}
		return false;															//功能介绍如上
	}
}
