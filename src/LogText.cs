/*
 * Formats a log line: for System, GetItem or GetEquipment the title gets an NGUI color tag plus a
 * bracketed, localized category. Any other type keeps the old title, and the text is always set.
 */
using UnityEngine;

public class LogText : MyClass
{
    public MyLogType _LogType;
	public UILabel _TitleLabel;
	public UILabel _TextLabel;

	void Start () {
	}

	public void SetLogText(MyLogType LogType, string Text)
	{
		if(LogType == MyLogType.System)
        {
			_TitleLabel.text = "[ffef38][" + MyUtil.GetLocalizeTextWithKey("시스템") + "]";
        }
        else if(LogType == MyLogType.GetItem)
        {
            _TitleLabel.text = "[38d3ff][" + MyUtil.GetLocalizeTextWithKey("아이템 획득") + "]";
        }
        else if(LogType == MyLogType.GetEquipment)
        {
            _TitleLabel.text = "[FF6E38FF][" + MyUtil.GetLocalizeTextWithKey("장비 획득") + "]";
        }
        _TextLabel.text = Text;
	}
}
