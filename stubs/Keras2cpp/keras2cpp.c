/* Stand-in for keras2cpp, the native runner of Keras models that 120's SleepScoringModel calls (not served, can't be
   had here). For Mono on Linux: built by build/SleepScoringDetectorV1 with gcc into libkeras2cpp.so beside the plugin,
   which maps keras2cpp to it (Lorvitor.SleepScoringDetectorV1Plugin.dll.config). No trained network is run: a model
   file is text whose lines `inputs R C` and `outputs N` give the model's input shape and output length (lines
   starting with # are comments), and Predict gives N equal scores (1/N each) for an input of C values. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int rows, cols, outputs; } model_t;

void *GetModel(const char *path)
{
    FILE *f = fopen(path, "r");
    char line[256];
    model_t *m;
    if (!f)
        return NULL;
    m = calloc(1, sizeof(model_t));
    while (fgets(line, sizeof line, f))
        if (line[0] != '#' && sscanf(line, "inputs %d %d", &m->rows, &m->cols) != 2)
            sscanf(line, "outputs %d", &m->outputs);
    fclose(f);
    return m;
}

void DisposeModel(void *model) { free(model); }

int GetInputRows(void *model) { return model ? ((model_t *)model)->rows : 0; }
int GetInputCols(void *model) { return model ? ((model_t *)model)->cols : 0; }
int GetOutputLength(void *model) { return model ? ((model_t *)model)->outputs : 0; }

float *Predict(void *model, const float *features, int count)
{
    model_t *m = model;
    float *scores;
    int i;
    (void) features;
    if (!m || m->outputs <= 0 || count != m->cols)
        return NULL;
    scores = malloc(sizeof(float) * m->outputs);
    for (i = 0; i < m->outputs; i++)
        scores[i] = 1.0f / m->outputs;
    return scores;
}

void DisposePrediction(float *prediction) { free(prediction); }
