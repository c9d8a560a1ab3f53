// The Studio's own add-in: its extensions (PlugInSystem builds them, UIExtension first because it makes the main
// window), and its menus, tool bars, docking bar and commands (UIExtension.InstallBars / InstallControls).
// A control's path is its bar's name and its caption: bar names under MainMenu are kept without '&'.
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Commands;
using Galmeria.Studio.Core;
using Galmeria.Studio.Solution;

[assembly: AddIn(typeof(UIExtension), typeof(WorkspaceExtension), typeof(UppExtension))]

[assembly: Bar("MainMenu\\&Файл", Index = 0)]
[assembly: Bar("MainMenu\\&Правка", Index = 10)]
[assembly: Bar("MainMenu\\&Вид", Index = 20)]
[assembly: Bar("MainMenu\\П&роект", Index = 30)]
[assembly: Bar("MainMenu\\&Сервис", Index = 40)]
[assembly: Bar("MainMenu\\Спр&авка", Index = 1000)]
[assembly: Bar("ToolBar\\Standard", Caption = "Стандартная", Index = 0)]
[assembly: Bar("ToolBar\\View", Caption = "Вид", Index = 10)]
[assembly: Bar("Solution Explorer", Caption = "Обозреватель проекта", ControlType = typeof(WorkspaceExplorer), Image = Images.Workspace16, Index = 910)]

[assembly: Control("MainMenu\\Файл\\&Создать проект...", CommandType = typeof(NewProjectCommand), Image = Images.NewSolution, Index = 0)]
[assembly: Control("MainMenu\\Файл\\&Открыть проект...", CommandType = typeof(OpenSolutionCommand), Image = Images.Open, Index = 10)]
[assembly: Control("MainMenu\\Файл\\Открыть &файл...", CommandType = typeof(OpenFileCommand), Image = Images.OpenFile, Index = 20)]
[assembly: Control("MainMenu\\Файл\\&Закрыть документ", CommandType = typeof(CloseDocumentCommand), Index = 30)]
[assembly: Control("MainMenu\\Файл\\Закрыть п&роект", CommandType = typeof(CloseSolutionCommand), Image = Images.CloseSolution, Index = 40)]
[assembly: Control("MainMenu\\Файл\\&Сохранить", CommandType = typeof(SaveCommand), Image = Images.Save, Index = 50)]
[assembly: Control("MainMenu\\Файл\\Сохранить &как...", CommandType = typeof(SaveAsCommand), Index = 60)]
[assembly: Control("MainMenu\\Файл\\Сохранить &все", CommandType = typeof(SaveAllCommand), Image = Images.SaveAll, Index = 70)]
[assembly: Control("MainMenu\\Файл\\Пред&варительный просмотр", CommandType = typeof(PreviewCommand), Index = 80)]
[assembly: Control("MainMenu\\Файл\\&Печать...", CommandType = typeof(PrintCommand), Index = 90)]
[assembly: Control("MainMenu\\Файл\\В&ыход", CommandType = typeof(ExitCommand), Index = 100)]

[assembly: Control("MainMenu\\Правка\\&Отменить", CommandType = typeof(UndoCommand), Index = 0)]
[assembly: Control("MainMenu\\Правка\\&Повторить", CommandType = typeof(RedoCommand), Index = 10)]
[assembly: Control("MainMenu\\Правка\\&Вырезать", CommandType = typeof(CutCommand), Index = 20)]
[assembly: Control("MainMenu\\Правка\\&Копировать", CommandType = typeof(CopyCommand), Index = 30)]
[assembly: Control("MainMenu\\Правка\\Вст&авить", CommandType = typeof(PasteCommand), Index = 40)]
[assembly: Control("MainMenu\\Правка\\&Удалить", CommandType = typeof(DeleteCommand), Image = Images.Delete, Index = 50)]
[assembly: Control("MainMenu\\Правка\\Выделить в&се", CommandType = typeof(SelectAllCommand), Index = 60)]

[assembly: Control("MainMenu\\Вид\\&Свойства", CommandType = typeof(ShowPropertiesCommand), Image = Images.Properties, Index = 0)]
[assembly: Control("MainMenu\\Вид\\&Обновить", CommandType = typeof(UpdateViewCommand), Index = 10)]

[assembly: Control("MainMenu\\Проект\\Добавить &новый файл...", CommandType = typeof(AddNewFileCommand), Image = Images.AddNewDoc, Index = 0)]
[assembly: Control("MainMenu\\Проект\\Добавить &существующий файл...", CommandType = typeof(AddExistingFileCommand), Image = Images.AddExistDoc, Index = 10)]
[assembly: Control("MainMenu\\Проект\\Добавить новый &проект...", CommandType = typeof(AddNewProjectCommand), Index = 20)]
[assembly: Control("MainMenu\\Проект\\Добавить существующий п&роект...", CommandType = typeof(AddExistingProjectCommand), Index = 30)]
[assembly: Control("MainMenu\\Проект\\&Открыть проект в рабочей области...", CommandType = typeof(OpenProjectCommand), Index = 40)]

[assembly: Control("MainMenu\\Сервис\\&Параметры...", CommandType = typeof(OptionsCommand), Image = Images.Gear, Index = 0)]
[assembly: Control("MainMenu\\Сервис\\Проверить &обновления", CommandType = typeof(CheckUpdatesCommand), Index = 10)]

[assembly: Control("MainMenu\\Справка\\&Содержание", CommandType = typeof(ShowHelpContentsCommand), Image = Images.HelpContents, Index = 0)]
[assembly: Control("MainMenu\\Справка\\&Указатель", CommandType = typeof(ShowHelpIndexCommand), Index = 10)]
[assembly: Control("MainMenu\\Справка\\&Поиск", CommandType = typeof(ShowHelpSearchCommand), Index = 20)]
[assembly: Control("MainMenu\\Справка\\&Техническая поддержка", CommandType = typeof(SupportCommand), Index = 30)]

[assembly: Control("ToolBar\\Standard\\Создать проект", CommandType = typeof(NewProjectCommand), Image = Images.NewSolution, Index = 0)]
[assembly: Control("ToolBar\\Standard\\Открыть проект", CommandType = typeof(OpenSolutionCommand), Image = Images.Open, Index = 10)]
[assembly: Control("ToolBar\\Standard\\Сохранить", CommandType = typeof(SaveCommand), Image = Images.Save, Index = 20)]
[assembly: Control("ToolBar\\Standard\\Сохранить все", CommandType = typeof(SaveAllCommand), Image = Images.SaveAll, Index = 30)]

[assembly: Control("Solution Explorer\\Открыть", CommandType = typeof(OpenViewCommand), Image = Images.OpenView, Index = 0)]
[assembly: Control("Solution Explorer\\Переименовать", CommandType = typeof(RenameItemCommand), Index = 10)]
[assembly: Control("Solution Explorer\\Исключить из проекта", CommandType = typeof(ExcludeItemCommand), Index = 20)]
[assembly: Control("Solution Explorer\\Удалить", CommandType = typeof(RemoveItemCommand), Image = Images.RemoveDoc, Index = 30)]
[assembly: Control("Solution Explorer\\Открыть папку в проводнике", CommandType = typeof(ExploreToCommand), Image = Images.ShowFileLocation, Index = 40)]
