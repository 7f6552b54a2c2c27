\DEF-V1\frm\type\name\text\x\y\width\height\command\parent\items
\FRM-V1\frm\form\\Scores\0\0\420\330
\FRM-V1\frm\textbox\txtScores\%INI_ScoresReport%\4\4\412\286
\FRM-V1\frm\button\btnClose\Close\328\296\88\28\formclose
