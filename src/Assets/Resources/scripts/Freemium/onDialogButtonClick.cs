/// <summary>
/// Called when a dialog button is clicked
/// </summary>
public delegate void onDialogButtonClick(int buttonIndex, string buttonText);
