/*
 * Drives one upgrade row's labels: two attribute numbers, a current-level group and a max-level
 * marker. Callers set the numbers, store the max flag with SetIsMaxLevel, then call FreshUnit to
 * switch between the normal and max layouts.
 */
using UnityEngine;

public class BuildUnit : MonoBehaviour
{

  // Use this for initialization

  public SpriteText Des_01_Number; // 属性1/new属性1
  public SpriteText Des_02_Number; // 属性2/new属性2
  public SpriteText Des_MaxLevel_Number; // MAX图标后跟的数字1（最后一级）
  public SpriteText Des_01; // 属性1
  public SpriteText Des_02; // 属性2
  public SpriteText Des_03; // MAX
  public GameObject Des_03_MaxLevel; // MAX图标Object（达到最大级）
  public GameObject NowGroup; // 当前图标Object
  public SpriteText Des_05; // 当前级数时间改为NowGroup数字1（当前级数）

  private bool m_IsMax;

  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {

  }

  public void FreshNowGroup(int level)
  {
    // The current-level group is shown only for levels above zero.
    if (level > 0) {
      NowGroup.SetActiveRecursively(true);
    } else {
      NowGroup.SetActiveRecursively(false);
    }
  }

  public void FreshNowNumber(int number)
  {
    NowGroup.SetActiveRecursively(true);
    Des_05.Text = number + "";
  }

  public void FreshDes_01_Number(int number)
  {

    Des_01_Number.Text = number + "";

    // The Fresh variants treat -1 as no value and blank the label; the Set variants always write
    // the number.
    if (number == -1)
      Des_01_Number.Text = "";
  }

  public void FreshDes_02_Number(int number)
  {

    Des_02_Number.Text = number + "";

    if (number == -1)
      Des_02_Number.Text = "";
  }

  public void SetDes_01_Number(int number)
  {
    Des_01_Number.Text = number + "";
  }

  public void SetDes_02_Number(int number)
  {
    Des_02_Number.Text = number + "";
  }

  public void SetIsMaxLevel(bool isMax)
  {
    m_IsMax = isMax;
  }

  public void FreshUnit()
  {
    if (m_IsMax) {
      Des_03_MaxLevel.active = true;
      // The second number is copied into the max label before the labels are blanked, so this
      // order matters.
      Des_MaxLevel_Number.Text = Des_02_Number.Text;

      // Only Des_01 is null-checked; the other labels are used directly.
      if (Des_01 != null) {
        Des_01.Text = "";
      }
      Des_02.Text = "";
      Des_03.Text = "";

      Des_01_Number.Text = "";
      Des_02_Number.Text = "";
      NowGroup.SetActiveRecursively(false);
      Des_05.Text = "";
    }
    else {
      Des_03_MaxLevel.active = false;
      Des_MaxLevel_Number.Text = "";
    }
  }
}
