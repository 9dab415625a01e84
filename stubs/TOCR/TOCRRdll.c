/*
 * Stand-in for the native library of the Transym TOCR engine (TOCRRdll), which can't be had here: the TOCR...
 * functions and result layouts that the OCR plug-in's TOCR 4 and TOCR 5 classes call, doing the reading with
 * Debian's Tesseract (libtesseract, English and orientation data). It takes no registration number and checks
 * none; its job slots are its workers, one a processor. A job is done when it is started: TOCRDoJob reads the TIFF
 * file, turns it upright as asked (or as Tesseract's orientation detection says), reads it and keeps one result
 * item a character, a space between words and lines and a carriage return at the end of each paragraph, with
 * boxes in pixels of the file as given. PDF input is not read (the job ends in error).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <unistd.h>
#include <pthread.h>
#include <leptonica/allheaders.h>
#include <tesseract/capi.h>

#define TOCR_OK 0
#define TOCRERR_ILLEGALJOBNO 1
#define TOCRERR_NOFREEJOBSLOTS 3
#define TOCRERR_JOBSLOTNOTINIT 6
#define TOCRERR_INVALIDPARAMETER 40
#define TOCRJOBSTATUS_ERROR (-1)
#define TOCRJOBSTATUS_DONE 1
#define TOCRJOBSTATUS_IDLE 2
#define TOCRJOBTYPE_TIFFFILE 0
#define TOCRJOBORIENT_AUTO 0
#define TOCRJOBORIENT_OFF 255
#define TOCRGETRESULTS_EXTENDED 1
#define TOCRGETRESULTS_EXTENDED_EG 3
#define MAXSLOTS 16

/* TOCR 5 job (natural alignment, as the plug-in marshals it) */
typedef struct {
    int32_t StructId;
    uint8_t InvertWholePage, DeskewOff, Orientation, NoiseRemoveOff, ReturnNoiseOn, LineRemoveOff, DeshadeOff,
        InvertOff, SectioningOn, MergeBreakOff, LineRejectOff, CharacterRejectOff, ResultsReference, LexMode,
        OCRBOnly, Speed, FontStyleInfoOff, Reserved1, Reserved2, Reserved3;
    int32_t CCAlgorithm;
    float CCThreshold;
    int32_t CGAlgorithm;
    int32_t ExtraInfFlags;
    uint8_t DisableLangs[46];
    uint8_t Reserved4, Reserved5;
    uint8_t DisableCharW[608];
} TOCRPROCESSOPTIONS_EG;

typedef struct {
    void *hMMF;
    const char *InputFile;
    int32_t StructId, JobType, PageNo;
    TOCRPROCESSOPTIONS_EG ProcessOptions;
} TOCRJOBINFO_EG;

/* TOCR 4 job */
typedef struct {
    int32_t StructId;
    int16_t InvertWholePage, DeskewOff;
    uint8_t Orientation;
    int16_t NoiseRemoveOff, LineRemoveOff, DeshadeOff, InvertOff, SectioningOn, MergeBreakOff, LineRejectOff,
        CharacterRejectOff, LexOff;
    int16_t DisableCharacter[256];
} TOCRPROCESSOPTIONS;

typedef struct {
    int32_t StructId, JobType;
    const char *InputFile;
    int32_t PageNo;
    TOCRPROCESSOPTIONS ProcessOptions;
} TOCRJOBINFO;

/* results, TOCR 5 extended layout */
typedef struct { int32_t StructId, XPixelsPerInch, YPixelsPerInch, NumItems; float MeanConfidence; int32_t DominantLanguage; } HEADER_EG;
typedef struct { float Confidence; uint16_t StructId, OCRCharWUnicode, OCRCharWInternal, FontID, FontStyleInfo, XPos, YPos, XDim, YDim, YDimRef, Noise; } ITEMHDR_EG;
typedef struct { float Factor; uint16_t Valid, OCRCharWUnicode, OCRCharWInternal; } ALT_EG;
/* results, TOCR 4 extended layout */
typedef struct { int32_t StructId, XPixelsPerInch, YPixelsPerInch, NumItems; float MeanConfidence; } HEADER;
typedef struct { int16_t StructId, OCRCha; float Confidence; int16_t XPos, YPos, XDim, YDim; } ITEMHDR;
typedef struct { int16_t Valid, OCRCha; float Factor; } ALT;

typedef struct { uint16_t ch; float conf; int x, y, w, h, refh; } Item;

typedef struct {
    int used;
    TessBaseAPI *api;
    TessBaseAPI *osd;
    int status;
    int orientation;
    char msg[512];
    Item *items;
    int count, capacity;
    int xres, yres;
    float meanConfidence;
} Slot;

static Slot slots[MAXSLOTS];
static pthread_mutex_t slotsLock = PTHREAD_MUTEX_INITIALIZER;

static int SlotCount(void)
{
    long n = sysconf(_SC_NPROCESSORS_ONLN);
    return n < 1 ? 1 : (n > MAXSLOTS ? MAXSLOTS : (int)n);
}

static Slot *GetSlot(int32_t jobNo)
{
    if (jobNo < 0 || jobNo >= SlotCount() || !slots[jobNo].used)
        return NULL;
    return &slots[jobNo];
}

int TOCRGetJobDBInfo(void *jobSlotInf)
{
    int i, n = SlotCount();
    if (jobSlotInf != NULL)
        for (i = 0; i < n; i++)
            ((int32_t *)jobSlotInf)[i] = slots[i].used ? 1 : 0;
    return n;
}

int TOCRInitialise(int32_t *jobNo, uint64_t *regNo)
{
    int i, n = SlotCount();
    (void)regNo;
    pthread_mutex_lock(&slotsLock);
    for (i = 0; i < n && slots[i].used; i++)
        ;
    if (i == n) {
        pthread_mutex_unlock(&slotsLock);
        return TOCRERR_NOFREEJOBSLOTS;
    }
    memset(&slots[i], 0, sizeof(Slot));
    slots[i].used = 1;
    slots[i].status = TOCRJOBSTATUS_IDLE;
    pthread_mutex_unlock(&slotsLock);
    slots[i].api = TessBaseAPICreate();
    slots[i].osd = TessBaseAPICreate();
    if (TessBaseAPIInit3(slots[i].api, NULL, "eng") != 0 || TessBaseAPIInit3(slots[i].osd, NULL, "osd") != 0) {
        TessBaseAPIDelete(slots[i].api);
        TessBaseAPIDelete(slots[i].osd);
        slots[i].used = 0;
        return TOCRERR_NOFREEJOBSLOTS;
    }
    *jobNo = i;
    return TOCR_OK;
}

static void FreeSlot(Slot *slot)
{
    if (slot->api != NULL) {
        TessBaseAPIEnd(slot->api);
        TessBaseAPIDelete(slot->api);
    }
    if (slot->osd != NULL) {
        TessBaseAPIEnd(slot->osd);
        TessBaseAPIDelete(slot->osd);
    }
    free(slot->items);
    pthread_mutex_lock(&slotsLock);
    memset(slot, 0, sizeof(Slot));
    pthread_mutex_unlock(&slotsLock);
}

int TOCRShutdown(int32_t jobNo)
{
    int i;
    if (jobNo == -1) {
        for (i = 0; i < MAXSLOTS; i++)
            if (slots[i].used)
                FreeSlot(&slots[i]);
        return TOCR_OK;
    }
    if (GetSlot(jobNo) == NULL)
        return TOCRERR_ILLEGALJOBNO;
    FreeSlot(&slots[jobNo]);
    return TOCR_OK;
}

int TOCRSetConfig(int32_t jobNo, int32_t parameter, int32_t value)
{
    (void)jobNo; (void)parameter; (void)value;
    return TOCR_OK;
}

int TOCRSetErrorMode(int32_t jobNo, int32_t errorMode)
{
    (void)jobNo; (void)errorMode;
    return TOCR_OK;
}

static void AddItem(Slot *slot, uint16_t ch, float conf, int x, int y, int w, int h, int refh)
{
    if (slot->count == slot->capacity) {
        slot->capacity = slot->capacity ? slot->capacity * 2 : 256;
        slot->items = realloc(slot->items, slot->capacity * sizeof(Item));
    }
    Item *item = &slot->items[slot->count++];
    item->ch = ch; item->conf = conf; item->x = x; item->y = y; item->w = w; item->h = h; item->refh = refh;
}

/* Appends the UTF-8 text of one symbol as UTF-16 code units (one item each). */
static void AddSymbol(Slot *slot, const char *utf8, float conf, int x, int y, int w, int h, int refh)
{
    const unsigned char *s = (const unsigned char *)utf8;
    while (*s) {
        uint32_t cp;
        if (*s < 0x80) cp = *s++;
        else if ((*s & 0xE0) == 0xC0) { cp = (*s++ & 0x1F) << 6; if (*s) cp |= (*s++ & 0x3F); }
        else if ((*s & 0xF0) == 0xE0) { cp = (*s++ & 0x0F) << 12; if (*s) cp |= (*s++ & 0x3F) << 6; if (*s) cp |= (*s++ & 0x3F); }
        else { cp = (*s++ & 0x07) << 18; if (*s) cp |= (*s++ & 0x3F) << 12; if (*s) cp |= (*s++ & 0x3F) << 6; if (*s) cp |= (*s++ & 0x3F); }
        if (cp >= 0x10000) {
            cp -= 0x10000;
            AddItem(slot, (uint16_t)(0xD800 + (cp >> 10)), conf, x, y, w, h, refh);
            AddItem(slot, (uint16_t)(0xDC00 + (cp & 0x3FF)), conf, x, y, w, h, refh);
        } else
            AddItem(slot, (uint16_t)cp, conf, x, y, w, h, refh);
    }
}

/* Maps a box of the image turned by quarter turns clockwise back onto the image as given (w x h). */
static void MapBack(int turns, int w, int h, int *x, int *y, int *bw, int *bh)
{
    int x0 = *x, y0 = *y, x1 = *x + *bw, y1 = *y + *bh, t;
    switch (turns) {
    case 1: /* turned 90 cw: (u,v) came from (v, h - u) */
        *x = y0; *y = h - x1; t = *bw; *bw = *bh; *bh = t; break;
    case 2:
        *x = w - x1; *y = h - y1; break;
    case 3: /* turned 270 cw: (u,v) came from (w - v, u) */
        *x = w - y1; *y = x0; t = *bw; *bw = *bh; *bh = t; break;
    }
}

static int Fail(Slot *slot, const char *message, const char *file)
{
    snprintf(slot->msg, sizeof(slot->msg), message, file ? file : "");
    slot->status = TOCRJOBSTATUS_ERROR;
    return TOCR_OK;
}

/* orientation: TOCR code (0 auto, 1 = 90, 2 = 180, 3 = 270 degrees to turn clockwise, 255 off) */
static int DoJob(int32_t jobNo, int jobType, const char *file, int orientation, const char *blacklist)
{
    Slot *slot = GetSlot(jobNo);
    int turns = 0, w, h;
    PIX *pix, *upright, *grey;
    if (slot == NULL)
        return TOCRERR_JOBSLOTNOTINIT;
    slot->count = 0;
    slot->msg[0] = 0;
    slot->orientation = 0;
    slot->meanConfidence = 0;
    if (file == NULL)
        return TOCRERR_INVALIDPARAMETER;
    if (jobType != TOCRJOBTYPE_TIFFFILE)
        return Fail(slot, "Only TIFF files can be read: %s", file);
    pix = pixRead(file);
    if (pix == NULL)
        return Fail(slot, "Cannot read the image file %s", file);
    w = pixGetWidth(pix);
    h = pixGetHeight(pix);
    slot->xres = pixGetXRes(pix) > 0 ? pixGetXRes(pix) : 300;
    slot->yres = pixGetYRes(pix) > 0 ? pixGetYRes(pix) : slot->xres;
    pixSetResolution(pix, slot->xres, slot->yres);
    grey = pixGetDepth(pix) == 1 || pixGetDepth(pix) == 8 ? pixClone(pix) : pixConvertTo8(pix, 0);

    if (orientation == TOCRJOBORIENT_AUTO) {
        int degrees = 0;
        float orientConfidence = 0, scriptConfidence = 0;
        const char *script = NULL;
        TessBaseAPISetPageSegMode(slot->osd, PSM_OSD_ONLY);
        TessBaseAPISetImage2(slot->osd, grey);
        TessBaseAPISetSourceResolution(slot->osd, slot->xres);
        /* the page is turned degrees clockwise: turning it back (360 - degrees clockwise) sets it upright */
        if (TessBaseAPIDetectOrientationScript(slot->osd, &degrees, &orientConfidence, &script, &scriptConfidence) && orientConfidence > 1.0f)
            turns = (4 - ((degrees / 90) % 4 + 4) % 4) % 4;
        TessBaseAPIClear(slot->osd);
        slot->orientation = turns;
    } else if (orientation >= 1 && orientation <= 3)
        turns = orientation;

    upright = turns == 0 ? pixClone(grey) : pixRotateOrth(grey, turns);
    TessBaseAPISetPageSegMode(slot->api, PSM_AUTO);
    TessBaseAPISetVariable(slot->api, "tessedit_char_blacklist", blacklist);
    TessBaseAPISetImage2(slot->api, upright);
    TessBaseAPISetSourceResolution(slot->api, slot->xres);
    if (TessBaseAPIRecognize(slot->api, NULL) != 0) {
        pixDestroy(&upright); pixDestroy(&grey); pixDestroy(&pix);
        return Fail(slot, "Recognition failed on %s", file);
    }
    slot->meanConfidence = TessBaseAPIMeanTextConf(slot->api);

    TessResultIterator *it = TessBaseAPIGetIterator(slot->api);
    if (it != NULL) {
        TessPageIterator *pit = TessResultIteratorGetPageIterator(it);
        int lastX = 0, lastY = 0, lastH = 0;
        do {
            char *symbol;
            int l, t, r, b, wl, wt, wr, wb;
            if (TessPageIteratorIsAtBeginningOf(pit, RIL_WORD) && slot->count > 0 && slot->items[slot->count - 1].ch != '\r')
                AddItem(slot, ' ', 100, lastX, lastY, 0, lastH, lastH);
            symbol = TessResultIteratorGetUTF8Text(it, RIL_SYMBOL);
            if (symbol != NULL && TessPageIteratorBoundingBox(pit, RIL_SYMBOL, &l, &t, &r, &b)) {
                int bw = r - l, bh = b - t, x = l, y = t;
                int refh = TessPageIteratorBoundingBox(pit, RIL_TEXTLINE, &wl, &wt, &wr, &wb) ? wb - wt : bh;
                MapBack(turns, w, h, &x, &y, &bw, &bh);
                AddSymbol(slot, symbol, TessResultIteratorConfidence(it, RIL_SYMBOL), x, y, bw, bh, refh);
                lastX = x + bw; lastY = y; lastH = bh;
            }
            TessDeleteText(symbol);
            if (TessPageIteratorIsAtFinalElement(pit, RIL_PARA, RIL_SYMBOL))
                AddItem(slot, '\r', 100, lastX, lastY, 0, lastH, lastH);
        } while (TessPageIteratorNext(pit, RIL_SYMBOL));
        TessResultIteratorDelete(it);
    }
    TessBaseAPIClear(slot->api);
    pixDestroy(&upright); pixDestroy(&grey); pixDestroy(&pix);
    slot->status = TOCRJOBSTATUS_DONE;
    return TOCR_OK;
}

/* The characters switched off, as the blacklist Tesseract takes (UTF-8). */
static char *Blacklist(const uint8_t *flags8, const int16_t *flags16, int count)
{
    char *list = malloc(count * 3 + 1), *p = list;
    int c;
    for (c = 1; c < count; c++) {
        if (!(flags8 ? flags8[c] : flags16[c]))
            continue;
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | (c >> 6)); *p++ = (char)(0x80 | (c & 0x3F)); }
        else { *p++ = (char)(0xE0 | (c >> 12)); *p++ = (char)(0x80 | ((c >> 6) & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F)); }
    }
    *p = 0;
    return list;
}

int TOCRDoJob_EG(int32_t jobNo, TOCRJOBINFO_EG *jobInfo)
{
    char *blacklist = Blacklist(jobInfo->ProcessOptions.DisableCharW, NULL, 608);
    int rc = DoJob(jobNo, jobInfo->JobType, jobInfo->InputFile, jobInfo->ProcessOptions.Orientation, blacklist);
    free(blacklist);
    return rc;
}

int TOCRDoJob(int32_t jobNo, TOCRJOBINFO *jobInfo)
{
    char *blacklist = Blacklist(NULL, jobInfo->ProcessOptions.DisableCharacter, 256);
    int rc = DoJob(jobNo, jobInfo->JobType, jobInfo->InputFile, jobInfo->ProcessOptions.Orientation, blacklist);
    free(blacklist);
    return rc;
}

int TOCRGetJobStatusEx(int32_t jobNo, int32_t *jobStatus, float *progress, int32_t *autoOrientation)
{
    Slot *slot = GetSlot(jobNo);
    if (slot == NULL)
        return TOCRERR_ILLEGALJOBNO;
    *jobStatus = slot->status;
    *progress = slot->status == TOCRJOBSTATUS_DONE ? 1.0f : 0.0f;
    *autoOrientation = slot->orientation;
    return TOCR_OK;
}

int TOCRGetJobStatus(int32_t jobNo, int32_t *jobStatus)
{
    float progress;
    int32_t orientation;
    return TOCRGetJobStatusEx(jobNo, jobStatus, &progress, &orientation);
}

int TOCRWaitForJob(int32_t jobNo, int32_t *jobStatus)
{
    return TOCRGetJobStatus(jobNo, jobStatus);
}

int TOCRGetJobStatusMsg(int32_t jobNo, char *msg)
{
    Slot *slot = GetSlot(jobNo);
    if (slot == NULL)
        return TOCRERR_ILLEGALJOBNO;
    strcpy(msg, slot->msg);
    return TOCR_OK;
}

int TOCRGetFontName(int32_t jobNo, int32_t fontId, char *fontName)
{
    (void)jobNo; (void)fontId;
    fontName[0] = 0;
    return TOCRERR_INVALIDPARAMETER;
}

static int Results(int32_t jobNo, int32_t mode, int32_t *resultsInf, void *bytes)
{
    Slot *slot = GetSlot(jobNo);
    int i, j, size;
    if (slot == NULL)
        return TOCRERR_ILLEGALJOBNO;
    if (slot->status != TOCRJOBSTATUS_DONE || (mode != TOCRGETRESULTS_EXTENDED_EG && mode != TOCRGETRESULTS_EXTENDED)) {
        *resultsInf = -1;
        return TOCR_OK;
    }
    size = mode == TOCRGETRESULTS_EXTENDED_EG
        ? (int)(sizeof(HEADER_EG) + slot->count * (sizeof(ITEMHDR_EG) + 5 * sizeof(ALT_EG)))
        : (int)(sizeof(HEADER) + slot->count * (sizeof(ITEMHDR) + 5 * sizeof(ALT)));
    if (bytes == NULL) {
        *resultsInf = size;
        return TOCR_OK;
    }
    if (*resultsInf < size)
        return TOCRERR_INVALIDPARAMETER;
    memset(bytes, 0, size);
    if (mode == TOCRGETRESULTS_EXTENDED_EG) {
        HEADER_EG *hdr = bytes;
        char *p = (char *)(hdr + 1);
        hdr->XPixelsPerInch = slot->xres; hdr->YPixelsPerInch = slot->yres;
        hdr->NumItems = slot->count; hdr->MeanConfidence = slot->meanConfidence;
        for (i = 0; i < slot->count; i++) {
            Item *it = &slot->items[i];
            ITEMHDR_EG *item = (ITEMHDR_EG *)p;
            item->Confidence = it->conf; item->OCRCharWUnicode = it->ch; item->OCRCharWInternal = it->ch;
            item->XPos = (uint16_t)it->x; item->YPos = (uint16_t)it->y; item->XDim = (uint16_t)it->w;
            item->YDim = (uint16_t)it->h; item->YDimRef = (uint16_t)it->refh;
            p += sizeof(ITEMHDR_EG);
            for (j = 0; j < 5; j++, p += sizeof(ALT_EG))
                ;
        }
    } else {
        HEADER *hdr = bytes;
        char *p = (char *)(hdr + 1);
        hdr->XPixelsPerInch = slot->xres; hdr->YPixelsPerInch = slot->yres;
        hdr->NumItems = slot->count; hdr->MeanConfidence = slot->meanConfidence;
        for (i = 0; i < slot->count; i++) {
            Item *it = &slot->items[i];
            ITEMHDR *item = (ITEMHDR *)p;
            item->Confidence = it->conf; item->OCRCha = (int16_t)it->ch;
            item->XPos = (int16_t)it->x; item->YPos = (int16_t)it->y; item->XDim = (int16_t)it->w; item->YDim = (int16_t)it->h;
            p += sizeof(ITEMHDR) + 5 * sizeof(ALT);
        }
    }
    *resultsInf = size;
    return TOCR_OK;
}

int TOCRGetJobResultsEx_EG(int32_t jobNo, int32_t mode, int32_t *resultsInf, void *bytes)
{
    return Results(jobNo, mode, resultsInf, bytes);
}

int TOCRGetJobResultsEx(int32_t jobNo, int32_t mode, int32_t *resultsInf, void *bytes)
{
    return Results(jobNo, mode, resultsInf, bytes);
}
