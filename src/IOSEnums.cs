/// <summary>
/// Declares enums with fixed integer values for the date and time picker mode, dialog result,
/// gallery image format, transaction error codes, plist value types, a yes or no flag and the image
/// source.
/// </summary>
public enum IOSDateTimePickerMode
{
    Time = 1,
    Date = 2,
    DateAndTime = 3,
    CountdownTimer = 4
}

public enum IOSDialogResult
{
    YES = 0,
    NO = 1,
    RATED = 2,
    REMIND = 3,
    DECLINED = 4
}

public enum IOSGalleryLoadImageFormat
{
    PNG = 0,
    JPEG = 1
}

public enum IOSTransactionErrorCode
{
    SKErrorUnknown = 0,
    SKErrorClientInvalid = 1,
    SKErrorPaymentCanceled = 2,
    SKErrorPaymentInvalid = 3,
    SKErrorPaymentNotAllowed = 4,
    SKErrorStoreProductNotAvailable = 5,
    SKErrorPaymentNoPurchasesToRestore = 6,
    SKErrorPaymentServiceNotInitialized = 7,
    SKErrorNone = 8
}

public enum ISD_PlistValueTypes
{
    String = 0,
    Integer = 1,
    Float = 2,
    Boolean = 3,
    Array = 4,
    Dictionary = 5
}

/// <summary>
/// Yes is zero, so a default-initialized field reads Yes, not No.
/// </summary>
public enum ISN_Bool
{
    Yes = 0,
    No = 1
}

public enum ISN_ImageSource
{
    Library = 0,
    Album = 1,
    Camera = 2
}
