\DEF-V1\frm\type\name\text\x\y\width\height\command\parent\items
\FRM-V1\frm\form\\Settings\0\0\300\140
\FRM-V1\frm\label\lblTheme\Theme\8\12\120\20
\FRM-V1\frm\combobox\ini_UiTheme\default\136\8\150\24\\\/default/shadow/spectrum/radiant2/ember/highvis/whiteout/radiant
\FRM-V1\frm\label\lblQuizLength\Questions in a quiz\8\42\120\20
\FRM-V1\frm\textbox\ini_quizlength\2\136\38\60\22
\FRM-V1\frm\label\lblRushMode\Rush mode\8\72\120\20
\FRM-V1\frm\checkbox\ini_UseRushMode\0\136\68\24\24
\FRM-V1\frm\button\btnSave\Save\198\100\88\28\formsaveiniandclose
