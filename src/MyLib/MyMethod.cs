/*
 * Holds shared enums and static helpers for stage scripts: rounding half away from zero, setting a
 * GameObject's local transform and parent, instantiating prefabs, toggling, destroying or tweening
 * every object with a given tag, nulling an object's properties, and configuring a button's BtnMng
 * component. Each tag helper finds objects with FindGameObjectsWithTag, acts on each one and then
 * calls Resources.UnloadUnusedAssets. setBm hands its arguments to setBmExec, which copies them
 * into the target's BtnMng.
 */
using System;
using System.Reflection;

using UnityEngine;

namespace MyLib {
  /// <summary>
  /// EnumBtnTarget is the value setBmExec stores in a button's BtnMng as its target.
  /// </summary>
  public class MyDT : MonoBehaviour {
    [Serializable]
    public enum EnumBtnTarget {
      AppManager = 0,
      SceneManager = 1,
      SocialManager = 2,
      Other = 3,
      Self = 4,
      Parrent = 5,
      BgScript = 6,
    }
    //背景番号（1始まり）
    public enum enumBg {
      one = 1,
      two = 2,
      three = 3,
      four = 4,
      five = 5,
      six = 6,
    }
  } //MyDT

  public class MyMethod : MonoBehaviour {
    /// <summary>
    /// 小数点丸め込み関数
    /// </summary>
    public static double ToHalfAdjust( double dValue, int iDigits ) {
      // Scales by 10 to the power iDigits and rounds half away from zero. For example, 1.25 with
      // one digit gives floor(12.5 + 0.5) / 10 = 1.3, and -1.25 gives ceiling(-12.5 - 0.5) / 10 =
      // -1.3. Zero takes the Ceiling branch and stays zero.
      double dCoefficient = Math.Pow( 10, iDigits );
      return dValue > 0.0
             ? Math.Floor( ( dValue * dCoefficient ) + 0.5 ) / dCoefficient
             : Math.Ceiling( ( dValue * dCoefficient ) - 0.5 ) / dCoefficient;
    }


    public static void setLocalScale( ref GameObject goObj, Vector3 v3Scale ) {
      goObj.transform.localScale = v3Scale;
    }

    public static void setLocalPosition( ref GameObject goObj, Vector3 v3Pos ) {
      goObj.transform.localPosition = v3Pos;
    }

    public static void setLocalRotate( ref GameObject goObj, Vector3 v3Rotate ) {
      goObj.transform.localRotation = Quaternion.Euler( v3Rotate );
    }

    public static void setParrent( ref GameObject goChild, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos ) {
      setParrentExec( ref goChild, ref goParrent, v3Scale, v3Pos );
    }

    public static void setParrent( ref GameObject goChild, ref GameObject goParrent ) {
      // The child's local position is read as an argument before reparenting, and setParrentExec
      // writes it back afterwards. The child therefore keeps the same offset under its new parent,
      // with its scale reset to one.
      setParrentExec( ref goChild, ref goParrent, Vector3.one, goChild.transform.localPosition );
    }

    public static void setParrentExec( ref GameObject goChild, ref GameObject goParrent, Vector3 v3Scale, Vector3 v3Pos ) {
      //見た目はinstantiateで作成したのと同じだが、isClone表示されたりHierachy直下にObjが存在するわけではないので、
      // Destory() 等を意図して入ってもできない。
      //問題ない限り、常に分かりやすいinstantiateでやる.
      goChild.transform.parent = goParrent.transform;
      // Assigning transform.parent keeps the world transform and recomputes the local values, so
      // scale and position must be set after the parent change to take effect.
      setLocalScale( ref goChild, v3Scale );
      setLocalPosition( ref goChild, v3Pos );
    }

    /// <summary>
    /// Instantiate (cloneでのパフォーマンス低下改善用)
    /// </summary>

    public static GameObject setInstantiate( ref GameObject goPrefab ) {
      return Instantiate( goPrefab );
    }

    //Resource load中
    public static GameObject setInstantiate( string strPrefabPath ) {
      // The path is relative to a Resources folder. The as cast gives null when the loaded asset
      // does not instantiate to a GameObject.
      return Instantiate( Resources.Load( strPrefabPath ) ) as GameObject;
    }

    /// <summary>
    /// TAGで絞り込む系
    /// </summary>
    public static void setOffTag( string strArg ) {
      GameObject[] goFindArr = GameObject.FindGameObjectsWithTag( strArg );
      foreach( var goFind in goFindArr ) {
        goFind.SetActive( false );
      }

      // UnloadUnusedAssets returns an asynchronous operation that is not waited on here, so
      // unloading may finish after this method returns.
      Resources.UnloadUnusedAssets();
    }

    public static void setOnTag( string strArg ) {
      GameObject[] goFindArr = GameObject.FindGameObjectsWithTag( strArg );
      foreach( var goFind in goFindArr ) {
        goFind.SetActive( true );
      }

      Resources.UnloadUnusedAssets();
    }

    public static void setDestroyTag( string strArg ) {
      GameObject[] goFindArr = GameObject.FindGameObjectsWithTag( strArg );
      foreach( GameObject goFind in goFindArr ) {
        // Destroy takes effect at the end of the frame, so the tagged objects still exist for the
        // rest of this frame.
        GameObject.Destroy( goFind );
      }

      Resources.UnloadUnusedAssets();
    }

    public static void setTweenTag( string strArg ) {
      GameObject[] goFindArr = GameObject.FindGameObjectsWithTag( strArg );
      foreach( GameObject goFind in goFindArr ) {
        // Each tagged object must carry a TweenAlpha, because the component is used without a null
        // check.
        TweenAlpha goAlph = goFind.GetComponent<TweenAlpha>();
        goAlph.ResetToBeginning();
        goAlph.enabled = true;
      }

      Resources.UnloadUnusedAssets();
    }

    public static void setTweenLongTag( string strArg ) {
      //ローディング中に身体を消す
      GameObject[] goFindArr = GameObject.FindGameObjectsWithTag( strArg );
      foreach( GameObject goFind in goFindArr ) {
        // The old TweenAlpha is destroyed and a new one is added, so the fade always starts from a
        // fresh five-second fade from 1 to 0, whatever the previous tween was set to.
        Destroy( goFind.GetComponent<TweenAlpha>() );
        TweenAlpha goAlph = goFind.AddComponent<TweenAlpha>();
        goAlph.duration = 5;
        goAlph.from = 1.0f;
        goAlph.to = 0.0f;
        goAlph.enabled = true;
      }

      Resources.UnloadUnusedAssets();
    }

    public static void setTweenPTag( string strArg ) {
      GameObject[] goFindArr = GameObject.FindGameObjectsWithTag( strArg );
      foreach( GameObject goFind in goFindArr ) {
        TweenPosition goPos = goFind.GetComponent<TweenPosition>();
        goPos.ResetToBeginning();
        goPos.enabled = true;
      }

      Resources.UnloadUnusedAssets();
    }

    public static void stopTweenPTag( string strArg ) {
      GameObject[] goFindArr = GameObject.FindGameObjectsWithTag( strArg );
      foreach( GameObject goFind in goFindArr ) {
        TweenPosition goPos = goFind.GetComponent<TweenPosition>();
        // Resetting before disabling leaves the tween at its start, so it does not resume from
        // midway when it is enabled again.
        goPos.ResetToBeginning();
        goPos.enabled = false;
      }

      Resources.UnloadUnusedAssets();
    }



    public static void resetTweenTag( string strArg ) {
      GameObject[] goFindArr = GameObject.FindGameObjectsWithTag( strArg );
      foreach( GameObject goFind in goFindArr ) {
        TweenAlpha goAlph = goFind.GetComponent<TweenAlpha>();
        goAlph.ResetToBeginning();
      }

      Resources.UnloadUnusedAssets();
    }

    public static void resetReverseTweenTag( string strArg ) {
      GameObject[] goFindArr = GameObject.FindGameObjectsWithTag( strArg );
      foreach( GameObject goFind in goFindArr ) {
        TweenAlpha goAlph = goFind.GetComponent<TweenAlpha>();
        // Plays the alpha tween backward from its current point, with no reset first.
        goAlph.PlayReverse();
      }

      Resources.UnloadUnusedAssets();
    }

    public static void setPlayForwardTweenTag( string strArg ) {
      GameObject[] goFindArr = GameObject.FindGameObjectsWithTag( strArg );
      foreach( GameObject goFind in goFindArr ) {
        TweenAlpha goAlph = goFind.GetComponent<TweenAlpha>();
        goAlph.PlayForward();
      }

      Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// 変数初期化系
    /// </summary>
    public static void _InstantiateObjectSDestroy<T>( ref T TargetClass ) {
      // GetType gives the runtime type, so for a derived object only the properties declared on
      // that type are read, not those of its base classes. Fields are left untouched.
      var properties = TargetClass.GetType().GetProperties( BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly );
      foreach( var property in properties ) {
        // Only the class's own writable properties that hold a value are cleared; GameObjects are
        // destroyed before their reference is set to null.
        if( property.CanWrite && property.GetValue( TargetClass, null ) != null ) {
          if( typeof( GameObject ) == property.PropertyType ) {
            //PopUp画面管理変数など
            if( property != null ) {
              Destroy( property.GetValue( TargetClass, null ) as GameObject );
            }
          }
          property.SetValue( TargetClass, null, null );
        }
      }
    }

    /// <summary>
    /// ボタン系
    /// </summary>

    public static void setBm( ref GameObject goTarget, string strFuncName, MyDT.EnumBtnTarget BtnTarget = MyDT.EnumBtnTarget.SceneManager, string[] strArrArg = null, bool bWait = false ) {
      // setBm passes its own parameter copies by ref, so the resets at the end of setBmExec change
      // only those copies and never the caller's variables.
      setBmExec( ref goTarget, ref strFuncName, ref BtnTarget, ref strArrArg, ref bWait );
    }

    public static void setBmExec( ref GameObject goTarget, ref string strFuncName, ref MyDT.EnumBtnTarget BtnTarget, ref string[] strArrArg, ref bool bWait ) {
      // A null function name leaves the button unchanged.
      if( strFuncName == null ) {
        return;
      }
      // goTarget must carry a BtnMng component, because the result is used without a check.
      BtnMng bm = goTarget.GetComponent<BtnMng>();
      bm.strFuncName = strFuncName;
      bm.BtnTarget = BtnTarget;
      if( strArrArg != null ) {
        bm.strArrArg = strArrArg;
      }
      else {
        // A null argument list becomes an empty array, so BtnMng always receives a non-null array.
        bm.strArrArg = new string[0];//""が入る
      }
      bm.bWait = bWait;
      bm = null;
      strFuncName = null;
      strArrArg = null;
      bWait = false;
    }

  }//MyMethod
}//MyLib
