\DEF-V1\frm\type\name\text\x\y\width\height\command\parent\items
\FRM-V1\frm\form\\DorteTec\0\0\440\396
\FRM-V1\frm\menu\mnuFile\File
\FRM-V1\frm\menu\mnuSettings\Settings\\\\\FRM_res/frm/Settings.frm\mnuFile
\FRM-V1\frm\menu\mnuSaveScores\Save scores\\\\\savescores\mnuFile
\FRM-V1\frm\menu\mnuExit\Exit\\\\\applicationexit\mnuFile
\FRM-V1\frm\menu\mnuHelp\Help\\\\\HLP_MainMenu
\FRM-V1\frm\group\grpStudy\Study\8\32\424\116
\FRM-V1\frm\button\btnQuiz\Quiz\8\18\132\26\quiz\grpStudy
\FRM-V1\frm\button\btnMouseFlash\Flashcards\146\18\132\26\mouseflash\grpStudy
\FRM-V1\frm\button\btnListEditor\Word list\284\18\132\26\listeditor\grpStudy
\FRM-V1\frm\button\btnFileEditor\Edit a file\8\48\132\26\fileeditor\grpStudy
\FRM-V1\frm\button\btnDictionary\Dictionary\146\48\132\26\dictionary\grpStudy
\FRM-V1\frm\button\btnScores\Scores\284\48\132\26\showscoresform\grpStudy
\FRM-V1\frm\button\btnSaveScores\Save scores\8\78\132\26\savescores\grpStudy
\FRM-V1\frm\button\btnRandSort\Shuffle words\146\78\132\26\randsort\grpStudy
\FRM-V1\frm\group\grpSpeech\Speech\8\152\424\86
\FRM-V1\frm\button\btnMakeWaves\Make wav files\8\18\132\26\makewaves\grpSpeech
\FRM-V1\frm\button\btnSpeechNone\Speech off\146\18\132\26\speechnone\grpSpeech
\FRM-V1\frm\button\btnSpeechQuiz\Speak in quiz\284\18\132\26\speechquiz\grpSpeech
\FRM-V1\frm\button\btnSpeechAll\Speak always\8\48\132\26\speechall\grpSpeech
\FRM-V1\frm\button\btnMute\Mute\146\48\132\26\mute\grpSpeech
\FRM-V1\frm\button\btnTextToSpeech\Text to speech\284\48\132\26\texttospeech\grpSpeech
\FRM-V1\frm\group\grpTools\Tools\8\242\424\146
\FRM-V1\frm\button\btnTextEditor\Text editor\8\18\132\26\texteditor\grpTools
\FRM-V1\frm\button\btnKeyboard\Keyboard\146\18\132\26\onscreenkeyboard\grpTools
\FRM-V1\frm\button\btnClock\Clock\284\18\132\26\clock\grpTools
\FRM-V1\frm\button\btnCalculator\Calculator\8\48\132\26\calculator\grpTools
\FRM-V1\frm\button\btnCharacterMap\Character map\146\48\132\26\charactermap\grpTools
\FRM-V1\frm\button\btnUnicode\Unicode converter\284\48\132\26\unicodeconverter\grpTools
\FRM-V1\frm\button\btnTextTricks\Text tricks\8\78\132\26\texttricks\grpTools
\FRM-V1\frm\button\btnFileConverter\File converter\146\78\132\26\fileconverter\grpTools
\FRM-V1\frm\button\btnResourceBuilder\Resource builder\284\78\132\26\resourcebuilder\grpTools
\FRM-V1\frm\button\btnBmpBuilder\BMP fonts\8\108\132\26\frmbmpbuilder\grpTools
